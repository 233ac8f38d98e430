/*
 * Shows spell casts on the HUD: a floating name label, a "failed" label, and a cooldown icon whose
 * inner bar shrinks as time runs out. CreateSpellOnCooldown is the entry point. It spawns the
 * label, gives the icon the first free of twelve slots, and records the icon in two dictionaries
 * keyed by the icon object: one holds the seconds left, the other the full cooldown. Update counts
 * the time down each frame and fires the icon Animator's End trigger once it drops below zero.
 * Slots are handed back through FreePlaceForNextGameObject, which
 * SpellIconController.FreePlaceForNextIcon calls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class CounterCooldownSpell : MonoBehaviour
{
    public RectTransform SpelNamePositionSpawn;
    public GameObject SpellNamePrefab;
    public GameObject SpellIconPrefab;
    public GameObject FailedTextPrefab;
    public GameObject[] SpellIcons;
    /// <summary>
    /// Seconds left per icon. An entry is removed as soon as its value goes below zero, and
    /// CheckIsSpellOnCooldown reads only this dictionary.
    /// </summary>
    private Dictionary<GameObject, float> spellsOnCooldown;
    /// <summary>
    /// Full cooldown per icon, used as the divisor for the bar height; Update also iterates its
    /// keys.
    /// </summary>
    private Dictionary<GameObject, float> spellsCooldown;
    private List<GameObject> listOfObjectToRemove;
    /// <summary>
    /// One flag per icon slot, true while an icon holds it; Start sizes it to twelve.
    /// </summary>
    private bool[] placesReservedForIcon;

    void Start()
    {
        // Reads GameControl.instance, so the GameControl singleton must already exist when this
        // Start runs.
        GameObject.Find("WizardLevelLabel").GetComponent<Text>().text = GameControl.instance.WizardLevel.ToString();
        spellsOnCooldown = new Dictionary<GameObject, float>();
        spellsCooldown = new Dictionary<GameObject, float>();
        listOfObjectToRemove = new List<GameObject>();
        placesReservedForIcon = new bool[12];

    }

    // Update is called once per frame
    void Update()
    {
        listOfObjectToRemove.Clear();
        // The loop enumerates spellsCooldown, so removing from it here would break the
        // enumeration. Finished icons are only removed from spellsOnCooldown inside the loop and
        // are collected for removal from spellsCooldown afterwards.
        foreach (GameObject element in spellsCooldown.Keys)
        {
            float actualValue = spellsOnCooldown[element];
            if (actualValue < 0)
            {
                spellsOnCooldown.Remove(element);
                listOfObjectToRemove.Add(element);
            }
            else
            {

                RectTransform iconContainer = element.transform.GetChild(0).transform.GetChild(1).GetComponent<RectTransform>();
                // Fraction of time left; for example, a 4 s cooldown with 1 s left gives 0.25, so
                // the bar's height becomes a quarter of its width.
                float factor = actualValue / spellsCooldown[element];
                iconContainer.sizeDelta = new Vector2(iconContainer.rect.width, iconContainer.rect.width * factor);
                // The value is decremented after the bar is drawn, so it can go slightly negative
                // before the next frame retires the icon.
                actualValue = actualValue - Time.deltaTime;
                spellsOnCooldown[element] = actualValue;
            }
        }
        foreach (GameObject element in listOfObjectToRemove)
        {
            spellsCooldown.Remove(element);
            element.transform.GetChild(0).GetComponent<Animator>().SetTrigger("End");
        }

    }

    public void CreateSpellOnCooldown(string spellName, float cooldown)
    {
        CreateFloatingText(spellName);
        CreateSpellOnCountDown(spellName, cooldown);
    }

    /// <summary>
    /// Matches on the icon object's name, which CreateSpellOnCountDown sets to spellName. Returns
    /// false as soon as the time left drops below zero, even while the End animation is still
    /// playing.
    /// </summary>
    public bool CheckIsSpellOnCooldown(string spellName)
    {
        foreach (GameObject element in spellsOnCooldown.Keys)
        {
            if (element.name.Equals(spellName))
            {
                return true;
            }
        }
        return false;
    }

    private void CreateFloatingText(string spellName)
    {
        GameObject spellNameContainer = (GameObject)Instantiate(SpellNamePrefab);
        spellNameContainer.transform.SetParent(SpelNamePositionSpawn);
        RectTransform spellRect = spellNameContainer.GetComponent<RectTransform>();
        // Both text children get the same string.
        spellRect.GetChild(0).GetComponent<Text>().text = spellName;
        spellRect.GetChild(1).GetComponent<Text>().text = spellName;
        spellRect.localPosition = Vector3.zero;
        spellRect.localScale = Vector3.one;
        // The label is destroyed 2.3 s after it is spawned.
        Destroy(spellNameContainer, 2.3f);
    }

    public void CreateSpellTextFailed()
    {
        GameObject spellNameContainer = (GameObject)Instantiate(FailedTextPrefab);
        spellNameContainer.transform.SetParent(SpelNamePositionSpawn);
        RectTransform spellRect = spellNameContainer.GetComponent<RectTransform>();
        spellRect.localPosition = Vector3.zero;
        spellRect.localScale = Vector3.one;
        // The failed label lasts 2.1 s.
        Destroy(spellNameContainer, 2.1f);
    }
    

    private void CreateSpellOnCountDown(string spellName, float cooldown)
    {
        GameObject spellIconContainer = (GameObject)Instantiate(SpellIconPrefab);
        // Naming the icon after the spell is what lets CheckIsSpellOnCooldown find it.
        spellIconContainer.name = spellName;
        spellIconContainer.transform.SetParent(transform);

        //find place for spell icon
        FindAvailablePlaceForGameObject(spellIconContainer);

        // Keys are the freshly created object, so Add never hits a duplicate even when the same
        // spell is cast twice.
        spellsOnCooldown.Add(spellIconContainer, cooldown);
        spellsCooldown.Add(spellIconContainer, cooldown);

        // Looks for a prefab named spellName plus "Icon", e.g. "FireBall" gives "FireBallIcon";
        // when none matches, the icon shows no picture.
        GameObject iconSprite = FindProperIcon(spellName);
        if (iconSprite != null)
        {
            GameObject icon =(GameObject) Instantiate(iconSprite);
            icon.transform.SetParent(spellIconContainer.transform.GetChild(0).transform);
            icon.transform.localScale = Vector3.one;
            icon.transform.localPosition = Vector3.zero;
        }
    }

    private void FindAvailablePlaceForGameObject(GameObject spellIconContainer)
    {
        RectTransform spellContainerRect = spellIconContainer.GetComponent<RectTransform>();
        spellContainerRect.localScale = Vector3.one;
        spellContainerRect.localPosition = Vector3.zero;
        // The first free slot wins. If all twelve are taken, the icon gets no slot and
        // SetCounterCooldownSpell is not called on it.
        for (int i = 0; i < placesReservedForIcon.Length; i++)
        {
            if (placesReservedForIcon[i] == false)
            {
                //place is empty - can set up new icon 
                placesReservedForIcon[i] = true;
                spellContainerRect.transform.GetChild(0).GetComponent<SpellIconController>().SetCounterCooldownSpell(this, i);
                break;
            }
        }
    }
    /// <summary>
    /// Receives the index the icon was given in FindAvailablePlaceForGameObject, so the next search
    /// can reuse that slot.
    /// </summary>
    public void FreePlaceForNextGameObject(int i)
    {
        placesReservedForIcon[i] = false;
    }

    private GameObject FindProperIcon(string spellName)
    {
        foreach (GameObject element in SpellIcons)
        {
            if (element.name.Equals(spellName + "Icon"))
            {
                return element;
            }
        }
        return null;
    }
}
