using UnityEngine;

public class CanvasRendering : MonoBehaviour
{
    //Define a posição do título dos estágios, buscando sempre a maior altura pelo eixo Y

    //Objeto  a qual este título deve ter prioridade menor
    public GameObject ObjectUnder;

    //Renderer do canvas (deste objeto)
    private Canvas Renderer;

    //Renderer para o objeto de prioridade menor
    private SpriteRenderer UnderRenderer;
    
    // Start is called before the first frame update
    void Start()
    {
        Renderer = GetComponent<Canvas>();
        //Apenas alguns objetos tem prioridade
        if(ObjectUnder != null)
        {
            UnderRenderer = ObjectUnder.GetComponent<SpriteRenderer>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        //Quanto maior o valor aqui mais a frente ele será renderizado, para alturas mais próximas do zero
        int LayerOrder = (int)(10 * (1000 - this.transform.position.y));
        if(ObjectUnder != null)
        {
            // With an object to stay above, order is that object's plus one and the height rule is
            // ignored.
            LayerOrder = UnderRenderer.sortingOrder + 1;
        }
        this.Renderer.sortingOrder = LayerOrder;
    }
}
