/*
 * Answers whether the user has activated any products.
 */
namespace ProductUpdater.Model
{
    public interface IProductActivationDetector
    {
        bool UserHasActivatedProducts();
    }
}
