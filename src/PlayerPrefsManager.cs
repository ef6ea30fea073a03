using UnityEngine;

/// <summary>
/// Static wrappers that give fixed PlayerPrefs keys to the special bar, lives and health points.
/// </summary>
public class PlayerPrefsManager : MonoBehaviour
{
    const string SCIENCEBAR_VALUE = "valor_barra_especial";
    const string VIDAS_PLAYER = "vidas_player";
    const string LIFE_PLAYER = "life_player";
    /*
    SETANDO ONDE VAI SE SALVAR ALGUMAS VARIÁVEIS, ESPECÍFICAMENTE A BARRA DE ESPECIAL DO PLAYER.
    CADA MÉTODA FAZ UMA VEZ, APENAS É NECESSÁRIO CHAMAR ELA E NO PARÊNTESES COLOCAR O VALOR ATUAL DA VARIAVEL!
    Ex: PlayerPrefsManager.SET_ScienceBar(BarraAtual); 

     */

    public static void SET_ScienceBar(float value)
    {
        //SETA O VALOR FLOAT QUE É PASSADO PELA MÉTODA ANTERIOR
        PlayerPrefs.SetFloat(SCIENCEBAR_VALUE, value);
    }

    /// <summary>
    /// Returns 0 if the key was never set.
    /// </summary>
    public static float GET_ScienceBar()
    {
        return PlayerPrefs.GetFloat(SCIENCEBAR_VALUE);
    }

    public static void SET_VIDASPLAYER(int vidas)
    {
        PlayerPrefs.SetInt(VIDAS_PLAYER, vidas);
    }
    /// <summary>
    /// Returns 0 if never set, which PlayerHealth.CheckLife reads as zero lives.
    /// </summary>
    public static int GET_VIDASPLAYER()
    {
        return PlayerPrefs.GetInt(VIDAS_PLAYER);
    }

    public static void SET_LIFEPLAYER(float life)
    {
        PlayerPrefs.SetFloat(LIFE_PLAYER, life);
    }

    public static float GET_LIFEPLAYER()
    {
        return PlayerPrefs.GetFloat(LIFE_PLAYER);
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
