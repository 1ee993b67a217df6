/*
 * Holds a cell's item. Overrides refresh the view and call base so the item is stored.
 */
using UnityEngine;

public class SlidePackItemBase : MonoBehaviour
{

    public object item;
    public virtual void ShowSlidePackItem(object item)
    {
        this.item = item;
    }

}
