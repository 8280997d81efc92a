/*
 * Applies the inspector sorting order and sorting layer ID to this renderer, both in the editor
 * and at runtime. SetAboveParent copies the parent renderer's layer and sorts one step above it.
 */
using UnityEngine;


[ExecuteInEditMode]
public class OrderAndLayer : MonoBehaviour
{
    public int Layer;
    public int Order;

    void Start()
    {
        OnValidate();
    }

    void OnValidate()
    {
        GetComponent<Renderer>().sortingOrder = Order;
        GetComponent<Renderer>().sortingLayerID = Layer;
    }

    [ContextMenu("SetAboveParent")]
    public void SetAboveParent()
    {
        var r = transform.parent.GetComponent<Renderer>();

        if (r)
        {
            Layer = r.sortingLayerID;
            Order = r.sortingOrder + 1;
            OnValidate();
        }
    }
}
