/*
 * Builds and drives a row of indicator cells under this object's transform. CreateCuberinoPrefab
 * spawns empty child cells. One of the TransformToGameobjectAsArray methods then copies the first
 * N children into ArrayOfCuberinos, with N taken from BuyUpgradeButton.MaxOfCubes or
 * BuyCharacter.maxOfCharacterCubes. After that, the TurnOn methods mark the first k cells as
 * filled or upgrade. Cells change only after this create, capture and turn-on order has run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CreateCuberino : MonoBehaviour
{
    public GameObject CuberinoPrefab;

    public GameObject[] ArrayOfCuberinos;

    public Transform[] ArrayOfTransform;

    public List<Transform> transformCubes = new List<Transform>();
    // Start is called before the first frame update

    void Start()
    {
    }

    void ShowMeTheCubz()
    {
        for (int i = 0; i < ArrayOfCuberinos.Length; i++)
        {
            print(ArrayOfCuberinos[i].name);
        }
    }

    public void TransformToGameobjectAsArray()
    {
        if (ArrayOfCuberinos.Length < BuyUpgradeButton.MaxOfCubes)
        {
            // Only a shorter array is replaced, so a longer one keeps its entries past MaxOfCubes.
            // The loop needs at least MaxOfCubes children, because GetChild throws for a missing
            // index.
            ArrayOfCuberinos = new GameObject[BuyUpgradeButton.MaxOfCubes];
        }
        for (int i = 0; i < BuyUpgradeButton.MaxOfCubes; i++)
        {
            ArrayOfCuberinos[i] = transform.GetChild(i).gameObject;
        }
    }

    public void TransformToGameobjectAsArrayCharacter()
    {
        if (ArrayOfCuberinos.Length < BuyCharacter.maxOfCharacterCubes)
        {
            ArrayOfCuberinos = new GameObject[BuyCharacter.maxOfCharacterCubes];
        }
        for (int i = 0; i < BuyCharacter.maxOfCharacterCubes; i++)
        {
            ArrayOfCuberinos[i] = transform.GetChild(i).gameObject;
        }
    }

    public void TransformToGameobject()
    {
        foreach (Transform item in transform)
        {
            // This appends without clearing, so a second call adds every child again.
            transformCubes.Add(item);
            print(item.name);
        }
    }

    public void CreateCuberinoPrefab(int Leght)
    {
        for (int i = 0; i < Leght; i++)
        {
            
            GameObject go = Instantiate(CuberinoPrefab);
            // Passing false keeps the prefab's local layout under this parent instead of
            // preserving its world position.
            go.transform.SetParent(transform, false);
            go.GetComponent<Rectangles>().SetEmpty();
        }
    }

    public void TurnOnTheCuberos(int ammountOfCubers)
    {
        if (ArrayOfCuberinos.Length < BuyUpgradeButton.MaxOfCubes)
        {
            ArrayOfCuberinos = new GameObject[BuyUpgradeButton.MaxOfCubes];
        }
        // For example, with MaxOfCubes 5, a request of 8 is clamped to 5 and cells 0 to 4 are
        // filled.
        if (ammountOfCubers > BuyUpgradeButton.MaxOfCubes)
        {
            ammountOfCubers = BuyUpgradeButton.MaxOfCubes;
        }
        for (int i = 0; i < ammountOfCubers; i++)
        {
            // A newly allocated array holds only nulls, so cells light up only after a capture
            // method has filled the array.
            if (ArrayOfCuberinos[i] != null)
            {
                ArrayOfCuberinos[i].GetComponent<Rectangles>().SetFilled();
            }
        }
    }

    public void TurnOnTheCuberosCharacter(int ammountOfCubers)
    {
        if (ArrayOfCuberinos.Length < BuyCharacter.maxOfCharacterCubes)
        {
            ArrayOfCuberinos = new GameObject[BuyCharacter.maxOfCharacterCubes];
        }
        if (ammountOfCubers > BuyCharacter.maxOfCharacterCubes)
        {
            ammountOfCubers = BuyCharacter.maxOfCharacterCubes;
        }
        for (int i = 0; i < ammountOfCubers; i++)
        {
            if (ArrayOfCuberinos[i] != null)
            {
                ArrayOfCuberinos[i].GetComponent<Rectangles>().SetFilled();
            }
        }
    }

    public void TurnOnTheUpgrade(int amountOfCubers)
    {
        if (amountOfCubers > BuyUpgradeButton.MaxOfCubes)
        {
            amountOfCubers = BuyUpgradeButton.MaxOfCubes;
        }
        for (int i = 0; i < amountOfCubers; i++)
        {
            // Cells that are already filled keep their state. For example, after 2 cells are
            // filled, TurnOnTheUpgrade(3) marks only cell 2 as upgrade.
            if (!ArrayOfCuberinos[i].GetComponent<Rectangles>().filled)
            {
                ArrayOfCuberinos[i].GetComponent<Rectangles>().SetUpgrade();
            }
            
        }
    }

}
