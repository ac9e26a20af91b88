namespace UnityEngine.Purchasing
{
    // A very basic example class of a theoretical game where
    // characters buy gold coins.
    [AddComponentMenu("")] // Hide in menu

    public class DemoInventory : MonoBehaviour
    {
        /// <summary>
        /// Both branches only log; an unknown product id is reported and never throws.
        /// </summary>
        public void Fulfill(string productId)
        {
            switch (productId)
            {
                case "100.gold.coins":
                    Debug.Log ("You Got Money!");
                    break;
                
                
                default:
                    Debug.Log(string.Format("Unrecognized productId \"{0}\"", productId));
                    break;
            }

        }

    }
}
