/*
 * Empty abstract base for several entity models; it declares no members.
 */
namespace Torvalio.XBOX.Data.Models
{
    public abstract class BaseEntity
    {
        protected BaseEntity()
        {
        }
    }
}
