namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// Goods on display in a shop.
    /// </summary>
    public class GoodsInfo
    {
        public string GoodsId { get; set; }

        public string ShopCode { get; set; }

        public string Name { get; set; }

        public string ImageUrl { get; set; }
    }
}
