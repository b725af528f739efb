namespace com.norriria.gameworks
{
    /// <summary>
    /// A product of the store, added with AddProducts.
    /// </summary>
    public class GameStoreProduct
    {
        public string ProductID;
        public string ProductName;
        public string ProductDesc;
        public bool Consumable;
    }
}
