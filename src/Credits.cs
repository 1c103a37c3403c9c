using UnityEngine;

/// <summary>
/// The credits shown over the main menu; a tap closes them and hands control back to the menu.
/// </summary>
public class Credits : MonoBehaviour
{
    public MainMenu scene;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            scene.HideCredits();
            Destroy(gameObject);
        }
    }
}
