/*
 * Shows ammo on the attached Text, or a reload prompt once none is left.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ammo : MonoBehaviour
{
    public Text ammo;
    // Start is called before the first frame update
    void Start()
    {
        ammo = gameObject.GetComponent<Text>();
    }

    public void setAmmo(string MaxAmmo, string Ammoleft)
    {
        // Ammoleft is parsed as an integer; zero or below shows the prompt.
        if(int.Parse(Ammoleft) <= 0)
        {
            ammo.text = "Out of Ammo press Q to Reaload";
        }
        else
        {
        ammo.text = "Ammo: " + Ammoleft + " / " + MaxAmmo;
        }
    }
}
