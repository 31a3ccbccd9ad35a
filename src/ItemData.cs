/// <summary>
/// One consumable item (ids 408 and up): its catalog row (Data/ItemData/Item) and how many the
/// player holds. quantity is the pack size from the catalog, Quantity the count held.
/// </summary>
public class ItemData
{
	public int id;
	public int index;
	public string itemname;
	public int coins;
	public int bucks;
	public int quantity;
	public int Quantity;
	public string prefabName;
	public string prefabPath;
}
