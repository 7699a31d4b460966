using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class restartGame : MonoBehaviour
{
    public Button mybutton;

    // Start is called before the first frame update
    void Start()
    {
        mybutton.GetComponent<Button>().onClick.AddListener(restart);

    }

    void restart()
    {
        // Loads by name, so the scene must be listed in the build settings.
        SceneManager.LoadScene("Gameplay");
    }

}
