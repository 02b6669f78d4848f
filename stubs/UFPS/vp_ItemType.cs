// Stand-in for UFPS's item type: the name an item is shown with.
public class vp_ItemType
{
    public string DisplayName;
}
