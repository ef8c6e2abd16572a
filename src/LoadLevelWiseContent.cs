/*
 * In Awake, hides every entry in contents and then activates the one at the GameController
 * singleton's selectedPlayer1 or selectedPlayer2, so contents needs an entry for each character
 * index.
 */
using UnityEngine;
using Controller;

public class LoadLevelWiseContent : MonoBehaviour
{
    public GameObject[] contents;
    public bool isPlayer1;

    private void Awake()
    {
        DeactivateAll();

        if (isPlayer1)
        {
            contents[GameController.instance.selectedPlayer1].SetActive(true);
        }
        else
        {
            contents[GameController.instance.selectedPlayer2].SetActive(true);
        }
    }

    private void DeactivateAll()
    {
        for (int i = 0; i < contents.Length; i++)
        {
            contents[i].SetActive(false);
        }
    }
}
