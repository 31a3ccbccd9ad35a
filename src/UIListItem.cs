/*
 * Provides a doubly linked list node and a list item that holds a data index and a target
 * GameObject. The cUIScrollListBase on that target keeps a back-reference to its item.
 */
using UnityEngine;

public class ListItemBase 
{
    public ListItemBase    Prev;
    public ListItemBase    Next;

    public ListItemBase()
    {
        Prev = Next = null;
    }
}

public class UIListItem : ListItemBase
{
    public int        Index;
    public GameObject Target;

    public UIListItem() : base()
    {
        Index     = -1;
        Target    = null;
    }

    public void SetIndex(int index)
    {
        // The target's back-reference is updated only when the index changes and Target is set;
        // the target must carry cUIScrollListBase.
        if (Index != index)
        {
            Index = index;
            if (Target != null)
            {
                cUIScrollListBase scrollBase = Target.GetComponent<cUIScrollListBase>();
                scrollBase.ListItem = this;
            }
        }
    }
}

public class cUIScrollListBase : MonoBehaviour
{
    public UIListItem ListItem;

    public cUIScrollListBase() : base()
    {
    }
}
