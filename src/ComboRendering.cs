using UnityEngine;

public class ComboRendering : MonoBehaviour
{
    //Gera um número para a prioridade do combo de forma que fique corretamente sobreposto, em ordem.

    public UnityEngine.GameObject[] OrderFromBottomToTop;

    private SpriteRenderer[] Sprites;

    // Start is called before the first frame update
    void Start()
    {
        // Renderers are cached once; changing the array later is not seen.
        this.Sprites = new SpriteRenderer[this.OrderFromBottomToTop.Length];

        for (int i = 0; i < this.OrderFromBottomToTop.Length; i++)
        {
            this.Sprites[i] = this.OrderFromBottomToTop[i].GetComponent<SpriteRenderer>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < this.Sprites.Length; i++)
        {
            // Every piece shares this object's height order, plus its index so later entries draw
            // on top.
            int LayerOrder = (int)(10 * (1000 - this.transform.position.y));
            this.Sprites[i].sortingOrder = LayerOrder + i;
        }
    }
}
