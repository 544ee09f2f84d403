using UnityEngine;

/// <summary>
/// Sits on a patron prefab ("Patron_M_n", "Patron_F_n", "Patron_Celebrity_<id>") and assembles its
/// head: one of each part list is shown, the others hidden.
/// </summary>
public class PatronBuilder : MonoBehaviour
{
    [SerializeField]
    private GameObject[] _faces = new GameObject[0];
    [SerializeField]
    private GameObject[] _hair = new GameObject[0];

    public void BuildPatronHead()
    {
        ShowOne(_faces);
        ShowOne(_hair);
    }

    private static void ShowOne(GameObject[] parts)
    {
        int chosen = Random.Range(0, parts.Length);
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i].SetActive(i == chosen);
        }
    }
}
