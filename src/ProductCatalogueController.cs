/*
 * Moves a horizontal ScrollRect, either back to the start or to a product index spread evenly over
 * 0 to 1. With four products, id 2 gives 2/3. With one product or none, it stays at 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The browsing panel's horizontal scroll list of products.
/// </summary>
public class ProductCatalogueController : MonoBehaviour
{
    public ScrollRect scrollRect;
    public List<Button> products;

    public void ResetScrollPos()
    {
        scrollRect.horizontalNormalizedPosition = 0;
        Debug.Log("Catalogue scrolled to the start");
    }

    public void JumpToFromAR(int id)
    {
        float pos = products.Count > 1 ? Mathf.Clamp((float)id / (products.Count - 1), 0, 1) : 0;
        scrollRect.horizontalNormalizedPosition = pos;
        Debug.Log("Catalogue jumped to product " + id);
    }
}
