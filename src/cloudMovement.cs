/*
 * Moves this object along (direcaoX, direcaoY) at velocidade units per second and wraps it
 * horizontally, returning it to its starting height.
 */
using UnityEngine;

public class cloudMovement : MonoBehaviour
{
    public float velocidade;
    public float direcaoX;
    public float direcaoY;
    public Vector3 vetor;
    public float alturaY;
    public float posicaoY;

    public void Movimento()
    {
        vetor = new Vector3(direcaoX, direcaoY, 0);
        transform.position += vetor * Time.deltaTime * velocidade;

        // Past x -12 it jumps to 12, and past 14 it jumps to -12. y is reset to posicaoY and z to
        // 0.
        if(transform.position.x <=-12)
        {
            transform.position = new Vector3(12, posicaoY, 0);
        }
        else if(transform.position.x >= 14)
        {
            transform.position = new Vector3(-12, posicaoY, 0);
        }


    }
    void Start()
    {
        posicaoY = transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        Movimento();
    }
}
