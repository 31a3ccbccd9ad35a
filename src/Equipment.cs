/*
 * Keeps a player's owned rods, lines, lures and items in four lists and offers lookup, add, remove
 * and sort operations over them. Entries are matched by their id field, while ordering uses index,
 * PartNumber, LureGrade and Sales through static comparers. Each add method merges the count into
 * an existing entry with the same id, or else appends the new entry and re-sorts so the list stays
 * in comparer order. Line lookups first run Line_DataUpdate, which points every slot of one id at
 * its highest-UpgradeLevel entry. Lure and item removals reduce a quantity and may drop the entry,
 * while rods and lines are removed whole.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Equipment
{
    /// <summary>
    /// These lists are exposed live through Rods, Lines, Lures and GetRawRodList, so outside code
    /// can change them without going through the add and remove methods.
    /// </summary>
    private List<RodData> rodList;
    private List<LineData> lineList;
    private List<LureData> lureList;
    private List<ItemData> itemList;
    
    /// <summary>
    /// The four lists are created here and Reset only clears them, so members can use them without
    /// null checks; SortBySalesLure is the one place that gives lureList a new list.
    /// </summary>
    public Equipment()
    {
        rodList     = new List<RodData>();
        lineList    = new List<LineData>();
        lureList    = new List<LureData>();
        itemList    = new List<ItemData>();
    }

    /// <summary>
    /// Returns the stored list itself rather than a copy; compare GetRodList, which builds a new
    /// array.
    /// </summary>
    public List<RodData> Rods
    { get { return this.rodList; } }
    public List<LineData> Lines
    { get { return this.lineList; } }
    public List<LureData> Lures
    { get { return this.lureList; } }

    /// <summary>
    /// Orders nulls first, then non-null entries by index ascending and, for an equal index,
    /// PartNumber ascending. Example: (index 2, part 1) sorts before (index 2, part 3), which sorts
    /// before (index 5, part 0). AddRodData re-sorts with it after an append.
    /// </summary>
    private static int CompareRodData(RodData x, RodData y)
    {
        if( x == null)
        {
            if( y == null )
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
        else
        {
            if( y == null )
            {
                return 1;
            }
            else
            {
                // 첫번째 정렬: 아이디
                // 두번째 정렬: 파트번호
                if( x.index > y.index )
                {
                    return 1;
                }
                else if( x.index < y.index )
                {
                    return -1;
                }
                else
                {
                    if( x.PartNumber > y.PartNumber)
                    {
                        return 1;
                    }
                    else if( x.PartNumber < y.PartNumber)
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same ordering as CompareRodData, applied to lines: nulls first, then index ascending, then
    /// PartNumber ascending; AddLineData re-sorts with it.
    /// </summary>
    private static int CompareLineData(LineData x, LineData y)
    {
        if( x == null)
        {
            if( y == null )
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
        else
        {
            if( y == null )
            {
                return 1;
            }
            else
            {
                // 첫번째 정렬: 아이디
                // 두번째 정렬: 파트번호
                if( x.index > y.index )
                {
                    return 1;
                }
                else if( x.index < y.index)
                {
                    return -1;
                }
                else
                {
                    if( x.PartNumber > y.PartNumber)
                    {
                        return 1;
                    }
                    else if( x.PartNumber < y.PartNumber)
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Nulls first, then LureGrade ascending and, on a tie, index ascending, so grade groups lures
    /// before index does. Example: grade 1 index 9 comes before grade 2 index 3.
    /// </summary>
    private static int CompareLureData(LureData x, LureData y)
    {
        if( x == null)
        {
            if( y == null )
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
        else
        {
            if( y == null )
            {
                return 1;
            }
            else
            {
                // 첫번째 정렬: 등급
                // 두번째 정렬: 아이디
                if( x.LureGrade > y.LureGrade)
                {
                    return 1;
                }
                else if( x.LureGrade < y.LureGrade)
                {
                    return -1;
                }
                else
                {
                    if( x.index > y.index)
                    {
                        return 1;
                    }
                    else if( x.index < y.index)
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Items sort on index alone, with nulls first. An equal index returns 0, and List.Sort is not
    /// stable, so such items have no fixed relative order.
    /// </summary>
    private static int CompareItemData(ItemData x, ItemData y)
    {
        if( x == null)
        {
            if( y == null )
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
        else
        {
            if( y == null )
            {
                return 1;
            }
            else
            {
                // 정렬: 아이디
                if( x.index > y.index)
                {
                    return 1;
                }
                else if( x.index < y.index)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }
    }

    /// <summary>
    /// Scans the whole list and keeps overwriting ret, so it returns the last position whose id
    /// matches. With no match it returns 0, which reads the same as a match at position 0.
    /// </summary>
    public int GetRod_inven_index( int id)
    {
        int i;
        int ret = 0;
        Rod_DataUpdate(id);

        for (i = 0; i < rodList.Count; i++)
        {
            if (rodList[i].id == id)
            {
                ret = i;
            }
        }

        return ret;
    }

    void Rod_DataUpdate(int id)
    {

    }
    
    /// <summary>
    /// Returns the first rod in list order whose id matches, or null when none does.
    /// </summary>
    public RodData GetRodDataFromID(int id)
    {
        Rod_DataUpdate(id);

        RodData rd = rodList.Find( delegate ( RodData rd2 )
        {
            return rd2.id == id;
        });

        if( rd == null )
        {
            return null;
        }
        else
        {
            return rd;
        }
    }

    /// <summary>
    /// Gives the same result as GetRodDataFromID: the first match by id, or null.
    /// </summary>
    public RodData GetRodDataFromID_NGUI(int id)
    {
        Rod_DataUpdate(id);

        RodData rd = rodList.Find( delegate ( RodData rd2 )
        {
            return rd2.id == id;
        });

        return rd;
    }

    /// <summary>
    /// True when at least one rod has the id; FindIndex returns -1 when nothing matches.
    /// </summary>
    public bool IsExistRod(int id)
    {
        Rod_DataUpdate(id);
        int index = rodList.FindIndex(delegate(RodData x)
        {
            return x.id == id;
        });
        if( index >= 0 )
        {
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// Only index &gt;= Count yields null. The index must be non-negative, because a negative value
    /// reaches the list indexer, which throws ArgumentOutOfRangeException.
    /// </summary>
    public RodData GetRodDataFromIndex( int index )
    {
        if( rodList.Count <= index )
        {
            return null;
        }
        else
        {
            return rodList[index];
        }
    }
    
    /// <summary>
    /// Returns the first position with the id, whereas GetRod_inven_index returns the last; 0 again
    /// stands both for no match and for a match at position 0.
    /// </summary>
    public int GetRodIndex( int id )
    {
        for( int i = 0; i < rodList.Count; i++ )
        {
            if( id == rodList[i].id )
            {
                return i;
            }
        }

        return 0;
    }
    
    /// <summary>
    /// Prefers a match on both id and PartNumber; failing that it returns the last position holding
    /// the id, and 0 if the id is absent. Example: ids [4,4,4] with parts [1,2,3] and partNumber 2
    /// return 1, while partNumber 9 returns 2.
    /// </summary>
    public int GetRodIndex( int id, int partNumber )
    {
        int firstIndex = 0;
        for( int i = 0; i < rodList.Count; i++ )
        {
            if( id == rodList[i].id )
            {
                firstIndex = i;
                if( rodList[i].PartNumber == partNumber )
                {
                    return firstIndex;
                }
            }
        }
        return firstIndex;
    }
    
    public int GetRodCount()
    {
        return rodList.Count;
    }
    
    /// <summary>
    /// rd must not be null, as the predicate reads rd.id. An existing rod with the same id takes on
    /// rd.CurCount and rd itself is not stored; otherwise rd is appended and the list is re-sorted
    /// with CompareRodData.
    /// </summary>
    public void AddRodData( RodData rd )
    {
        int index = rodList.FindIndex(delegate(RodData x)
        {
            return x.id == rd.id;
        });
        if( index >= 0 )
        {
            rodList[index].CurCount += rd.CurCount;
        }
        else    // 아이디를 반드시 찾아라한다. 구매해서 갖고 있는데 또 살수도 있잖아?
        {
            rodList.Add(rd);
            rodList.Sort(CompareRodData);
        }
    }
    
    /// <summary>
    /// Existence is checked by id, but removal calls List.Remove on rd itself, which matches by the
    /// type's equality rather than by id; the method returns rd, not the stored entry.
    /// </summary>
    public RodData RemoveRodData( RodData rd )
    {
        bool bExist = rodList.Exists(delegate(RodData d)
        {
            return rd.id == d.id;
        });
        if(bExist == false)
        {
            return null;
        }

        rodList.Remove(rd);
        
        return rd;
    }
    
    /// <summary>
    /// Exists stops at the first match, so my_rd captures the first rod with the id. Only that one
    /// entry is removed even if several share the id, and null comes back when the id is absent.
    /// </summary>
    public RodData RemoveRodData( int id )
	{
        RodData my_rd = null;
        bool bExist = rodList.Exists(delegate(RodData d)
        {
            if(id == d.id)
            {
                my_rd = d;
                return true;
            }
            else
            {
                return false;
            }
        });
        if(bExist == false)
        {
            return null;
        }


        rodList.Remove(my_rd);
        
        return my_rd;
	}
    
    /// <summary>
    /// Removes the entry at the position and returns it. index &gt;= Count returns null, and a
    /// negative index must not be passed, since the indexer throws on it.
    /// </summary>
    public RodData RemoveRodDataIndex( int index )
    {
        if( rodList.Count <= index )
        {
            return null;
        }
        else
        {
            RodData rd = rodList[index];
            rodList.RemoveAt( index );
            return rd;
        }
    }
    
    /// <summary>
    /// Builds a new array on each call, so changing the array leaves rodList as it is, though the
    /// RodData objects inside are shared.
    /// </summary>
    public RodData[] GetRodList()
    {
        return rodList.ToArray();
    }

    /// <summary>
    /// Hands out the live list; callers that add to it bypass AddRodData's merging and sorting.
    /// </summary>
    public List<RodData> GetRawRodList()
    {
        return this.rodList;
    }
    
    // 판매순으로 정렬
    public void SortBySalesRod()
    {
        // List.Sort with no comparer uses RodData's default comparison, so RodData must implement
        // IComparable or Sort throws InvalidOperationException.
        rodList.Sort();
    }
    
    // ------------------------------------------------------------------
    // 가방

    public bool IsExistLine(int id)
    {
        // Unlike the other line lookups this one does not call Line_DataUpdate first; it only
        // reports whether any slot holds the id.
        int index = lineList.FindIndex(delegate(LineData x)
        {
            return x.id == id;
        });
        if( index >= 0 )
        {
            return true;
        }

        return false;
    }

    public int GetLine_inven_index( int id)
    {
        int i;
        int ret = 0;
        // Line_DataUpdate runs first, so every slot for the id refers to the highest-level entry
        // before the last matching position is taken; with no match the result is 0.
        Line_DataUpdate(id);

        for (i = 0; i < lineList.Count; i++)
        {
            if (lineList[i].id == id)
            {
                ret = i;
            }
        }

        return ret;
    }

    /// <summary>
    /// Works in two passes. The first starts level at 0 and picks the matching slot with the
    /// highest UpgradeLevel, with ties going to the later position because of &gt;=. The second
    /// stores that entry's reference into every slot with the same id. Example: id 7 at positions 2
    /// (level 1) and 5 (level 3) leaves both slots pointing at the level 3 object, so the list
    /// keeps its length but holds one object twice. With no matching id nothing changes.
    /// </summary>
    void Line_DataUpdate( int id )
    {
        int i, NewestIndex = 0, level = 0;

        for (i = 0; i < lineList.Count; i++)
        {
            if (lineList[i].id == id && lineList[i].UpgradeLevel >= level)
            {
                level = lineList[i].UpgradeLevel;
                NewestIndex = i;
            }
        }

        for (i = 0; i < lineList.Count; i++)
        {
            if (lineList[i].id == id)
            {
                lineList[i] = lineList[NewestIndex];
            }
        }

    }
    
    public LineData GetLineDataFromID(int id)
    {
        // After Line_DataUpdate the first slot with the id already holds the highest-level entry,
        // so Find returns that entry, or null when the id is absent.
        Line_DataUpdate(id);

        LineData ld = lineList.Find( delegate( LineData ld2 )
        {
            return ld2.id == id;
        });

        if( ld == null )
        {
            return null;
        }
        else
        {
            return ld;
        }
    }

    /// <summary>
    /// Same result as GetLineDataFromID, including Line_DataUpdate's change to the list.
    /// </summary>
    public LineData GetLineDataFromID_NGUI(int id)
    {
        Line_DataUpdate(id);

        LineData ld = lineList.Find( delegate( LineData ld2 )
        {
            return ld2.id == id;
        });

        return ld;
    }
    
    /// <summary>
    /// Null only for index &gt;= Count; a negative index reaches the indexer and throws.
    /// </summary>
    public LineData GetLineDataFromIndex( int index )
    {
        if( lineList.Count <= index )
        {
            return null;
        }
        else
        {
            return lineList[index];
        }
    }
    
    public int GetLineCount()
    {
        return lineList.Count;
    }
    
    /// <summary>
    /// First position with the id, or 0. It does not run Line_DataUpdate, so it reads the list as
    /// it stands.
    /// </summary>
    public int GetLineIndex( int id )
    {
        for( int i = 0; i < lineList.Count; i++ )
        {
            if( id == lineList[i].id )
            {
                return i;
            }
        }

        return 0;
    }
    
    /// <summary>
    /// Same rule as the rod overload: an exact id and PartNumber match first, else the last
    /// position with the id, else 0.
    /// </summary>
    public int GetLineIndex( int id, int partNumber )
    {
        int firstIndex = 0;
        for( int i = 0; i < lineList.Count; i++ )
        {
            if( id == lineList[i].id )
            {
                firstIndex = i;
                if( lineList[i].PartNumber == partNumber )
                {
                    return firstIndex;
                }
            }
        }
        return firstIndex;
    }

    /// <summary>
    /// ld must not be null. An existing line with the id takes on ld.CurCount; otherwise ld is
    /// appended and the list is re-sorted with CompareLineData. When Line_DataUpdate has made
    /// several slots share one object, the added count lands on that shared object.
    /// </summary>
    public void AddLineData( LineData ld )
    {
        int index = lineList.FindIndex(delegate(LineData x)
        {
            return x.id == ld.id;
        });
        if( index >= 0 )
        {
            lineList[index].CurCount += ld.CurCount;
        }
        else    // 아이디를 반드시 찾아라한다. 구매해서 갖고 있는데 또 살수도 있잖아?
        {
            lineList.Add(ld);
            lineList.Sort(CompareLineData);
        }
    }
    
    /// <summary>
    /// Presence is tested by id, and removal calls List.Remove on ld itself, which takes out at
    /// most one slot, so an object shared across slots by Line_DataUpdate can remain in the others.
    /// </summary>
    public LineData RemoveLineData( LineData ld )
	{
        bool bExist = lineList.Exists(delegate(LineData d)
        {
            return ld.id == d.id;
        });
        if(bExist == false)
        {
            return null;
        }


        lineList.Remove(ld);
        
        return ld;
	}
    
    /// <summary>
    /// Removes only the first slot with the id and returns its entry, or null when the id is
    /// absent.
    /// </summary>
    public LineData RemoveLineData( int id )
	{
        LineData my_ld = null;
        bool bExist = lineList.Exists(delegate(LineData d)
        {
            if(id == d.id)
            {
                my_ld = d;
                return true;
            }
            else
            {
                return false;
            }
        });
        if(bExist == false)
        {
            return null;
        }


        lineList.Remove(my_ld);
        
        return my_ld;
	}
    
    /// <summary>
    /// Returns null for index &gt;= Count; otherwise removes that slot and returns what it held.
    /// </summary>
    public LineData RemoveLineDataIndex( int index )
    {
        LineData ret = null;
        
        if( lineList.Count <= index )
        {
            return null;
        }

        ret = lineList[index];
        lineList.RemoveAt( index );
        return ret;
    }
    
    public LineData[] GetLineList()
    {
        return lineList.ToArray();
    }
    
    // 판매순으로 정렬
    public void SortBySalesLine()
    {
        // Sorts with the default comparer, so LineData must implement IComparable or List.Sort
        // throws InvalidOperationException.
        lineList.Sort();
    }
    
    // ------------------------------------------------------------------
    // 웜

    public int GetLure_inven_index( int id)
    {
        // Returns the last position with the id, or 0 when none matches; no update step runs
        // before the scan.
        int i;
        int ret = 0;

        for (i = 0; i < lureList.Count; i++)
        {
            if (lureList[i].id == id)
            {
                ret = i;
            }
        }

        return ret;
    }
    
    /// <summary>
    /// Returns the first lure with the id, or null.
    /// </summary>
    public LureData GetLureDataFromID(int id)
    {
        LureData ld = lureList.Find( delegate( LureData ld2 )
        {
            return ld2.id == id;
        });

        if( ld == null )
        {
            return null;
        }
        else
        {
            return ld;
        }

    }

    public LureData GetLureDataFromID_NGUI(int id)
    {
        LureData ld = lureList.Find( delegate( LureData ld2 )
        {
            return ld2.id == id;
        });

        return ld;
    }
    
    public LureData GetLureDataFromIndex( int index )
    {
        // Both index >= Count and a negative index return null, so unlike the other index getters
        // any int can be passed here.
        if( lureList.Count <= index )
        {
            return null;
        }

        if(index > lureList.Count-1)
            return null;
        if(index<0)
            return null;

        return lureList[index];
    }
    
    public int GetLureCount()
    {
        return lureList.Count;
    }
    
    /// <summary>
    /// Returns the first position with the id, or 0 when it is absent.
    /// </summary>
    public int GetLureIndex( int id )
    {
        for( int i = 0; i < lureList.Count; i++ )
        {
            if( id == lureList[i].id )
            {
                return i;
            }
        }
        return 0;
    }
    
    /// <summary>
    /// ld must not be null. It returns false after adding ld.Quantity into an existing lure with
    /// the same id, and ld is not stored. It returns true after appending ld and re-sorting with
    /// CompareLureData. Example: a stored quantity of 3 plus ld.Quantity 2 gives 5 and returns
    /// false.
    /// </summary>
    public bool AddLureData( LureData ld )
    {
        LureData my_ld = null;
        bool bExist = lureList.Exists(delegate(LureData d)
        {
            if( ld.id == d.id )
            {
                my_ld = d;
                return true;
            }
            else 
            {
                return false;
            }
        });
        if(bExist == true)
        {
            my_ld.Quantity += ld.Quantity;
            return false;
        }

        lureList.Add( ld );
        lureList.Sort( CompareLureData );
        return true;
    }
    
    /// <summary>
    /// Returns the Quantity of the first lure with the id, or 0 when it is absent, so an absent
    /// lure and one left at 0 read the same.
    /// </summary>
    public int GetRemainLureCount(int lureID)
    {
        LureData my_ld = null;
        bool bExist = lureList.Exists(delegate(LureData d)
        {
            if( lureID == d.id )
            {
                my_ld = d;
                return true;
            }
            else 
            {
                return false;
            }
        });

        if(bExist)
        {
            return my_ld.Quantity;
        }

        return 0;
    }

    /// <summary>
    /// Overwrites the first matching lure's Quantity with num; an unknown id is ignored and nothing
    /// is added.
    /// </summary>
    public void SetRemainLureCount(int id, int num)
    {
        LureData my_ld = null;
        bool bExist = lureList.Exists(delegate(LureData d)
        {
            if(id == d.id)
            {
                my_ld = d;
                return true;
            }
            else
            {
                return false;
            }
        });
        if(bExist == false)
        {
            return;
        }

        my_ld.Quantity = num;
    }
    
    /// <summary>
    /// Checks presence by id but works on ld itself. A quantity of exactly 1 removes ld from the
    /// list through List.Remove; any other quantity is decremented by one and ld stays. Either way
    /// ld is returned, not the stored entry.
    /// </summary>
    public LureData RemoveLureData( LureData ld )
    {
        bool bExist = lureList.Exists(delegate(LureData d)
        {
            return ld.id == d.id;
        });
        if(bExist == false)
        {
            return null;
        }

        if( ld.Quantity == 1 )
        {
            lureList.Remove(ld);
            return ld;
        }
        else
        {
            ld.Quantity -= 1;
            return ld;
        }
    }
    
    /// <summary>
    /// Subtracts num from the first lure with the id. When num reaches or exceeds the quantity, the
    /// lure is removed and its Quantity set to 0. Example: quantity 5 with num 2 leaves 3 in the
    /// list; num 5 or 8 removes the lure and returns it at 0. An unknown id returns null.
    /// </summary>
    public LureData RemoveLureData( int id, int num )
    {
        LureData my_ld = null;
        bool bExist = lureList.Exists(delegate(LureData d)
        {
            if(id == d.id)
            {
                my_ld = d;
                return true;
            }
            else
            {
                return false;
            }
        });
        if(bExist == false)
        {
            return null;
        }

        if(my_ld.Quantity <= num)
        {
            lureList.Remove(my_ld);
            my_ld.Quantity = 0;
            return my_ld;
        }
        else
        {
            my_ld.Quantity -= num;
            return my_ld;
        }
    }
   
    /// <summary>
    /// Applies the same subtract-or-zero rule by position, but a depleted lure is only set to 0 and
    /// stays in the list, whereas RemoveLureData(int, int) and RemoveItemDataIndex remove it. index
    /// &gt;= Count returns null.
    /// </summary>
    public LureData RemoveLureDataIndex( int index, int num )
    {
        LureData ld = null;
        if( lureList.Count <= index )
        {
            return null;
        }
        
        ld = lureList[index];
        
        if( ld.Quantity <= num )
        {
            ld.Quantity = 0;
            return ld;
        }
        else
        {
            ld.Quantity -= num;
            return ld;
        }
    }

    /// <summary>
    /// Builds a new array on each call; the LureData objects are shared with the list.
    /// </summary>
    public LureData[] GetLureList()
    {
        return lureList.ToArray();
    }

    /// <summary>
    /// Sorts by Sales descending (the return values are reversed), then LureGrade ascending, then
    /// index ascending, with nulls first. Example: Sales 10 sorts before Sales 4, and with equal
    /// Sales grade 1 precedes grade 2.
    /// </summary>
    private static int CompareSalesLureData(LureData x, LureData y)
    {
        if( x == null)
        {
            if( y == null )
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
        else
        {
            if( y == null )
            {
                return 1;
            }
            else
            {		
                // 첫번째 정렬: 판매
                // 두번째 정렬: 등급
                // 세번째 정렬: id
                if( x.Sales < y.Sales)
                {
                    return 1;
                }
                else if( x.Sales > y.Sales)
                {
                    return -1;
                }
                else
                {
                    if( x.LureGrade > y.LureGrade)
                    {
                        return 1;
                    }
                    else if( x.LureGrade < y.LureGrade)
                    {
                        return -1;
                    }
                    else
                    {
                        if( x.index > y.index)
                        {
                            return 1;
                        }
                        else if( x.index < y.index)
                        {
                            return -1;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
            }
        }
    }
    // 판매순으로 정렬
    public void SortSalesLure()
    {
        // Uses the explicit comparer above, whereas SortBySalesLure below lays the list out from a
        // fixed table.
        lureList.Sort(CompareSalesLureData);
    }

    /// <summary>
    /// Holds forty-nine values, all from 300 to 348, in the order SortBySalesLure rebuilds the
    /// list; each value becomes a list position by taking it modulo 300.
    /// </summary>
    readonly int[] LureStoreList_org = {
        //슈퍼지느러미, 아스, 블라, 로얄블, 블핑날개, //102
        300, 301, 302, 337, 338,
        //날라다니는물, 해파, 검은두건 저주 퀸, 벌레다발, //103
        303, 304, 305, 306, 339,
        //가을왕, 싱가포르, 낙엽, 쓰고버린성냥개비, 메뚜기, //104
        340, 307, 308, 309, 310,
        //바나나보트, 바나나, 딸기, 토마토, 수박, //105
        341, 342, 311, 312, 313,
        //포도, 메론, 파파야, 자두, 배, //106
        314, 315, 343, 344, 316,
        //사과, 버섯, 뿅망이버섯, 위핑웜, 라이브웜, //107
        317, 318, 319, 320, 345,
        //레인보우웜, 고무벌레, 생황금벌레, 생하늘소, 생초록사슴벌레, //108
        346, 321, 322, 323, 324,
        //생애사슴벌레, 생꽃무지, 생장수풍뎅이, 생왕사슴벌레, 생헤라클레스, //109
        325, 326, 347, 348, 327,
        //생톱사슴벌레, 끝수리, 오색날개, 붉은밧줄, 초보명품, //110
        328, 329, 330, 331, 332,
        //중급명품, 고급명품, 전설명품, 에이스명품, 챔피언명품, //111
        333, 334, 335, 336
    };

    public void SortBySalesLure()
    { 
        List<LureData> ImitationList = new List<LureData>();
        List<LureData> PastStoreList = new List<LureData>();

        // The default-comparer sort needs LureData to be IComparable, because the table below
        // picks entries by position in this sorted list.
        lureList.Sort();

        //큰 인덱스 순서대로 과거의 아이들을 선정
        for (int i = 0; i < LureStoreList_org.Length; i++)
        {
            // Maps each table value to a position: 300 gives 0, 337 gives 37 and 348 gives 48. The
            // sorted list therefore needs at least 49 entries, or the indexer throws
            // ArgumentOutOfRangeException.
            int indexId = LureStoreList_org[i] % 300;

            PastStoreList.Add(lureList[indexId]);
        }

        //새로운 리스트만들기 
        lureList = new List<LureData>();

        //돈주고 모방판매한 아이들을 셋팅
        for (int i = 0; i < ImitationList.Count; i++)
        {
            lureList.Add(ImitationList[i]);
        }

        //과거의 라인업을 셋팅
        for (int i = 0; i < PastStoreList.Count; i++)
        {
            // The rebuilt lureList holds the picked entries in table order and replaces the
            // field's list, so any reference obtained earlier through Lures still points at the
            // old list.
            lureList.Add(PastStoreList[i]);
        }
    }

    //--------------
    //아이템
    public ItemData GetItemDataFromID(int id)
    {
        // Returns the first item with the id, or null.
        ItemData ld = itemList.Find(delegate(ItemData ld2)
        {
            return ld2.id == id;
        });

        if (ld == null)
        {
            return null;
        }
        else
        {
            return ld;
        }
    }

    public ItemData GetItemDataFromIndex(int index)
    {
        // Null for index >= Count; a negative index throws in the indexer.
        if (itemList.Count <= index)
        {
            return null;
        }

        return itemList[index];
    }

    public int GetItemCount()
    {
        return itemList.Count;
    }

    /// <summary>
    /// Returns the first position with the id, or 0 when it is absent.
    /// </summary>
    public int GetItemIndex(int id)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            if (id == itemList[i].id)
            {
                return i;
            }
        }

        return 0;
    }

    /// <summary>
    /// ld must not be null. It adds ld.Quantity into an existing item with the id and returns
    /// false, or it appends ld, re-sorts with CompareItemData and returns true.
    /// </summary>
    public bool AddItemData(ItemData ld)
    {
        ItemData my_ld = null;
        bool bExist = itemList.Exists(delegate(ItemData d)
        {
            if (ld.id == d.id)
            {
                my_ld = d;
                return true;
            }
            else
            {
                return false;
            }
        });
        if (bExist == true)
        {
            my_ld.Quantity += ld.Quantity;
            return false;
        }

        itemList.Add(ld);
        itemList.Sort(CompareItemData);
        return true;
    }

    /// <summary>
    /// Same as AddItemData, except that an existing item's Quantity is replaced by ld.Quantity
    /// rather than increased. Example: a stored 4 and ld.Quantity 1 give 1, not 5.
    /// </summary>
    public bool SetAddItemData(ItemData ld)
    {
        ItemData my_ld = null;
        bool bExist = itemList.Exists(delegate(ItemData d)
        {
            if (ld.id == d.id)
            {
                my_ld = d;
                return true;
            }
            else
            {
                return false;
            }
        });
        if (bExist == true)
        {
            my_ld.Quantity = ld.Quantity;
            return false;
        }

        itemList.Add(ld);
        itemList.Sort(CompareItemData);
        return true;
    }

    /// <summary>
    /// Checks presence by id, then works on ld itself: a quantity of 1 removes ld and sets it to 0,
    /// and any other quantity is decremented by one.
    /// </summary>
    public ItemData RemoveItemData(ItemData ld)
    {
        bool bExist = itemList.Exists(delegate(ItemData d)
        {
            return ld.id == d.id;
        });
        if (bExist == false)
        {
            return null;
        }

        if (ld.Quantity == 1)
        {
            itemList.Remove(ld);
            ld.Quantity = 0;
            return ld;
        }
        else
        {
            ld.Quantity -= 1;
            return ld;
        }

    }

    /// <summary>
    /// Follows the same rule as RemoveLureData(int, int): a quantity at or below num removes the
    /// first matching item and zeroes it; otherwise num is subtracted.
    /// </summary>
    public ItemData RemoveItemData(int id, int num)
    {
        ItemData my_ld = null;
        bool bExist = itemList.Exists(delegate(ItemData d)
        {
            if (id == d.id)
            {
                my_ld = d;
                return true;
            }
            else
            {
                return false;
            }
        });
        if (bExist == false)
        {
            return null;
        }

        if (my_ld.Quantity <= num)
        {
            itemList.Remove(my_ld);
            my_ld.Quantity = 0;
            return my_ld;
        }
        else
        {
                my_ld.Quantity -= num;
            return my_ld;
        }
    }

    /// <summary>
    /// Works by position: the item is removed and zeroed once num covers its quantity, otherwise
    /// num is subtracted. index &gt;= Count returns null.
    /// </summary>
    public ItemData RemoveItemDataIndex(int index, int num)
    {
        ItemData ld = null;
        if (itemList.Count <= index)
        {
            return null;
        }

        ld = itemList[index];

        if (ld.Quantity <= num)
        {
            itemList.RemoveAt(index);
            ld.Quantity = 0;
            return ld;
        }
        else
        {
            ld.Quantity -= num;
            return ld;
        }
    }

    public ItemData[] GetItemList()
    {
        // Builds a new array on each call; the ItemData objects are shared with the list.
        return itemList.ToArray();
    }

    public void Reset()
    {
        // Empties all four lists in place, so references handed out earlier see the emptied lists
        // too.
        rodList.Clear();
        lineList.Clear();
        lureList.Clear();
        itemList.Clear();
    }

    public void LureListClear()
    {
        // Clears only the lures, leaving rods, lines and items as they are.
        lureList.Clear();
    }
}
