/*
 * Stored as its int in Orders.State, Created 0 through Closed 4.
 */
namespace ZALROVO.Models
{
    public enum OrderState
    {
        Created,
        Processing,
        Payed,
        Sent,
        Closed
    }
}
