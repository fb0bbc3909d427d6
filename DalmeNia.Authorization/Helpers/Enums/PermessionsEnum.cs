/*
 * Selects which flag a permission check reads. As numbers, CanView is 0, CandAdd 1, CandDelete 2
 * and CandEdit 3.
 */
namespace DalmeNia.Helpers.Enums
{
    public enum PermessionsEnum
    {
        CanView,
        CandAdd,
        CandDelete,
        CandEdit
    }
}
