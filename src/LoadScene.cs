/*
 * Button handler that loads the scene named GameScene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    public void OnClickLoadBack()
    {
        SceneManager.LoadScene("GameScene");
    }
}
