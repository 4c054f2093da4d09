/*
 * Lists every TBL_PRODUCT row as TProduct, ordered by PRODUCTS_ID, through
 * MobileDbmlDataAccess.Query, which reports back through msg.
 */
using System.Collections.Generic;

// The insurer's products, as the payments list them.
namespace MobileDataAccess.ProductsDetails
{
    public class TProduct : TBL_PRODUCT
    {
    }

    public static class ProductsDetailsDataAccess
    {
        public static List<TProduct> GetProdutsListCriteria(ref string msg)
        {
            return MobileDbmlDataAccess.Query<TProduct>("SELECT * FROM TBL_PRODUCT ORDER BY PRODUCTS_ID", ref msg);
        }
    }
}
