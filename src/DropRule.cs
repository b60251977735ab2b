/*
 * Groups the drop entries listed under a single drop id.
 */
using System.Collections.Generic;
using Config;

public class DropRule
{
    public int dropid;

    public List<DropItemData> dropItems = new List<DropItemData>();
}
