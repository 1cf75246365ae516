/*
 * Lists the document kinds the model distinguishes, including an Unknown member.
 */
namespace Garnovo.Model
{
    public enum MagDocumentType
    {
        WarehouseDocument,
        Invoice,
        Order,
        Contractor,
        Unknown
    }
}
