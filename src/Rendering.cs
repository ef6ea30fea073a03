using UnityEngine;

public class Rendering : MonoBehaviour
{
    //Define a Prioridade de renderização pela altura de algum objeto.

    //Prioridade menor
    public GameObject ObjectUnder;

    //Renderer deste
    private SpriteRenderer Renderer;

    //Renderer do alvo de prioridade
    private SpriteRenderer UnderRenderer;

    // Start is called before the first frame update
    void Start()
    {
        Renderer = GetComponent<SpriteRenderer>();
        if(ObjectUnder != null)
        {
            UnderRenderer = ObjectUnder.GetComponent<SpriteRenderer>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Same height rule as the canvas version: each unit of Y is 10 order steps.
        int LayerOrder = (int)(10 * (1000 - this.transform.position.y));
        if (ObjectUnder != null)
        {
            // Sits one step above the given object regardless of height.
            LayerOrder = UnderRenderer.sortingOrder + 1;
        }
        this.Renderer.sortingOrder = LayerOrder;
    }
}
