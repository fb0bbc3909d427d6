namespace DalmeNia.Helpers.Enums
{
    /// <summary>
    /// Back-office pages by their Page id.
    /// </summary>
    public enum PagesEnum
    {
        Dashboard = 1
    }
}
