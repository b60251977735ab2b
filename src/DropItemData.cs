/*
 * Holds one drop entry, reading its type id and odds from XML attributes.
 */
using System;

public class DropItemData
{
    public int typeId;
    public int odds;

	public void Init(XMLNode child)
	{
		typeId = Convert.ToInt32(child.GetValue("@typeid"));
		odds= Convert.ToInt32(child.GetValue("@odds"));
	}
}
