using System.Collections.Generic;
using UnityEngine;
using LANTAVAN.AssetLibrary;

/// <summary>
/// Keeps the seats of the built restaurant's tables and seats patrons on them.
/// </summary>
public class PatronPlacement : MonoBehaviour
{
    private const int _PATRON_VARIATIONS = 6;

    private static PatronPlacement _instance;

    private List<Transform> _seats = new List<Transform>();
    private List<GameObject> _patrons = new List<GameObject>();

    public static PatronPlacement Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("PatronPlacement").AddComponent<PatronPlacement>();
            }
            return _instance;
        }
    }

    public void AddPatronPosition(Transform seat, RestaurantComponentExtras table)
    {
        _seats.Add(seat);
    }

    /// <summary>
    /// Seats up to count patrons, one per seat in the order the seats were added.
    /// </summary>
    public void SeatPatrons(int count)
    {
        for (int i = 0; i < _seats.Count && i < count; i++)
        {
            string prefab = (i % 2 == 0 ? "Patron_M_" : "Patron_F_") + Random.Range(0, _PATRON_VARIATIONS);
            GameObject patron = Instantiate(AssetLibraryAssistant.Load<GameObject>(prefab));
            patron.GetComponent<PatronBuilder>().BuildPatronHead();
            patron.transform.SetParent(_seats[i], false);
            _patrons.Add(patron);
        }
    }

    /// <summary>
    /// Forgets every seat and removes the seated patrons, before a rebuild.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < _patrons.Count; i++)
        {
            if (_patrons[i] != null)
            {
                Destroy(_patrons[i]);
            }
        }
        _patrons.Clear();
        _seats.Clear();
    }
}
