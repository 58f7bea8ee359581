/*
 * Runs the dress-up screen for the second character. Start gathers the toggles from each option
 * list, shows the first of five pages and computes the starting scores. Every frame, Update copies
 * the sprite of each switched-on toggle onto the matching body part and shows the done button only
 * for a complete outfit. The public On methods are called by the toggles. Each plays the button
 * sound and, where needed, clears shirt and trousers when a dress is picked, or the dress when
 * either is picked. It then refreshes that category's score and the total. DoneChange hands
 * control back to Control after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class girl2 : MonoBehaviour
{
    /// <summary>
    /// Parents of each category's toggles; Start reads the Toggle components beneath them, so child
    /// order sets each option's index.
    /// </summary>
    public GameObject hairList;
    public GameObject dressList;
    public GameObject shirtList;
    public GameObject panList;
    public GameObject shoeList;
    public GameObject topList;
    public GameObject handList;
    public GameObject neckList;
    public GameObject earList;

    public GameObject Dress;
    public GameObject Pan;
    public GameObject Shirt;

    /// <summary>
    /// Shown or hidden every frame by Update, until Control reports the second character done.
    /// </summary>
    public GameObject doneBtn2;

    /// <summary>
    /// Each sprite array is read with the index of its toggle array, so option i shows sprite i; a
    /// sprite array shorter than its toggle list would throw in Update.
    /// </summary>
    public Sprite[] Hairs;
    public Sprite[] Shirts;
    public Sprite[] Pans;
    public Sprite[] Dresses;
    public Sprite[] Shoes;

    public Sprite[] Ears;
    public Sprite[] Tops;
    public Sprite[] Necks;
    public Sprite[] Hands;

    /// <summary>
    /// Filled once in Start and read every frame; in every category but hair, index 0 scores 0, and
    /// shirts, trousers and dresses are switched back to index 0 when cleared.
    /// </summary>
    private Toggle[] allhairs;
    private Toggle[] allshirts;
    private Toggle[] allpans;
    private Toggle[] alldresses;
    private Toggle[] allshoes;
    private Toggle[] allears;
    private Toggle[] allnecks;
    private Toggle[] alltops;
    private Toggle[] allhands;

    /// <summary>
    /// Used to test whether any dress, shirt or trousers toggle is on, and to switch a whole
    /// category off.
    /// </summary>
    private ToggleGroup DressTG;
    private ToggleGroup ShirtTG;
    private ToggleGroup PanTG;

    /// <summary>
    /// Five pages of option lists; a page is shown with scale 1 and hidden with scale 0, so hidden
    /// toggles stay active and keep their state.
    /// </summary>
    public GameObject[] List1;
    public GameObject[] List2;
    public GameObject[] List3;
    public GameObject[] List4;
    public GameObject[] List5;

    /// <summary>
    /// Index of the visible page, kept in 0 to 4 by NextList and BackList; its starting value 0
    /// matches List1 being the page shown by Start.
    /// </summary>
    private int change;

    /// <summary>
    /// Score of the current choice in each category; a category with no toggle on keeps its
    /// previous score.
    /// </summary>
    private int hairp;
    private int dressp;
    private int shirtp;
    private int panp;
    private int shoep;
    private int earp;
    private int handp;
    private int neckp;
    private int topp;

    /// <summary>
    /// Sum of the nine category scores, recomputed by CheckPoints after every change.
    /// </summary>
    public int totalp;

    // Use this for initialization
    void Start()
    {
        allhairs = hairList.GetComponentsInChildren<Toggle>();
        alldresses = dressList.GetComponentsInChildren<Toggle>();
        allshirts = shirtList.GetComponentsInChildren<Toggle>();
        allpans = panList.GetComponentsInChildren<Toggle>();
        allshoes = shoeList.GetComponentsInChildren<Toggle>();
        allears = earList.GetComponentsInChildren<Toggle>();
        // Necks and tops include inactive children, so all their toggles are collected; the other
        // lists only collect toggles active at Start, and those must line up with their sprite
        // arrays.
        allnecks = neckList.GetComponentsInChildren<Toggle>(true);
        alltops = topList.GetComponentsInChildren<Toggle>(true);
        allhands = handList.GetComponentsInChildren<Toggle>();
        DressTG = dressList.GetComponent<ToggleGroup>();
        ShirtTG = shirtList.GetComponent<ToggleGroup>();
        PanTG = panList.GetComponent<ToggleGroup>();

        // Only the first page is visible at Start, matching change starting at 0.
        foreach (var child in List1)
        {
            child.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        foreach (var child in List2)
        {
            child.transform.localScale = new Vector3(0f, 0f, 0f);
        }
        foreach (var child in List3)
        {
            child.transform.localScale = new Vector3(0f, 0f, 0f);
        }
        foreach (var child in List4)
        {
            child.transform.localScale = new Vector3(0f, 0f, 0f);
        }
        foreach (var child in List5)
        {
            child.transform.localScale = new Vector3(0f, 0f, 0f);
        }
        
        
        // Scores are read from whatever toggles are already on in the scene, so the total starts
        // in step with the outfit shown.
        CheckHairPoints();
        CheckDressPoints();
        CheckShirtPoints();
        CheckPanPoints();
        CheckShoePoints();
        CheckTopPoints();
        CheckEarPoints();
        CheckHandPoints();
        CheckNeckPoints();
        CheckPoints();
    }

    // Update is called once per frame
    void Update()
    {
        // Each loop looks the part up by name every frame and assigns the sprite of every toggle
        // that is on; if several were on, the highest index would win.
        for (var i = 0; i < allhairs.Length; i++)
        {
            if (allhairs[i].isOn)
            {
                GameObject.Find("Hair2").GetComponent<SpriteRenderer>().sprite =
                    Hairs[i];
            }
        }

        for (var i = 0; i < allshirts.Length; i++)
        {
            if (allshirts[i].isOn)
            {
                GameObject.Find("Shirt2").GetComponent<SpriteRenderer>().sprite =
                    Shirts[i];
            }
        }

        for (var i = 0; i < allpans.Length; i++)
        {
            if (allpans[i].isOn)
            {
                GameObject.Find("Pan2").GetComponent<SpriteRenderer>().sprite = Pans[i];
            }
        }

        for (var i = 0; i < alldresses.Length; i++)
        {
            if (alldresses[i].isOn)
            {
                GameObject.Find("Dress2").GetComponent<SpriteRenderer>().sprite =
                    Dresses[i];
            }
        }

        for (var i = 0; i < allshoes.Length; i++)
        {
            if (allshoes[i].isOn)
            {
                GameObject.Find("Shoe2").GetComponent<SpriteRenderer>().sprite =
                    Shoes[i];
            }
        }

        for (var i = 0; i < allears.Length; i++)
        {
            if (allears[i].isOn)
            {
                GameObject.Find("Ear2").GetComponent<SpriteRenderer>().sprite = Ears[i];
            }
        }

        for (var i = 0; i < allhands.Length; i++)
        {
            if (allhands[i].isOn)
            {
                GameObject.Find("Hand2").GetComponent<SpriteRenderer>().sprite =
                    Hands[i];
            }
        }

        for (var i = 0; i < allnecks.Length; i++)
        {
            if (allnecks[i].isOn)
            {
                GameObject.Find("Neck2").GetComponent<SpriteRenderer>().sprite =
                    Necks[i];
            }
        }

        for (var i = 0; i < alltops.Length; i++)
        {
            if (alltops[i].isOn)
            {
                GameObject.Find("Top2").GetComponent<SpriteRenderer>().sprite = Tops[i];
            }
        }

        // The button is managed only while the second character is unfinished; after that its last
        // state is kept.
        if (!Control.instance.g2done)
        {

            // The button shows when a dress is on, or when both a shirt and trousers are on; with
            // no dress, a missing shirt or missing trousers hides it. Option 0 of each is none.
            if ((!DressTG.AnyTogglesOn() || alldresses[0].isOn) && (!ShirtTG.AnyTogglesOn() || allshirts[0].isOn))
            {
                doneBtn2.SetActive(false);
            }

            else if ((!DressTG.AnyTogglesOn() || alldresses[0].isOn) && (!PanTG.AnyTogglesOn() || allpans[0].isOn))
            {
                doneBtn2.SetActive(false);
            }

            else
            {
                doneBtn2.SetActive(true);
            }
        }
        
    }// end of update

    /// <summary>
    /// Advances one page, wrapping from the fifth back to the first, showing the new page and
    /// hiding the one before it.
    /// </summary>
    public void NextList()
    {
        Control.instance.PlayButtonSd();
        // Example: change 4 becomes 5 and wraps to 0, so List1 is shown and List5 hidden.
        change++;
        if(change >= 5)
        {
            change = 0;
        }
        
        if(change == 0)
        {
            foreach (var child in List1)
            {
                child.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            foreach (var child in List5)
            {
                child.transform.localScale = new Vector3(0f, 0f, 0f);
            }
        }
        if(change == 1)
        {
            foreach (var child in List2)
            {
                child.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            foreach (var child in List1)
            {
                child.transform.localScale = new Vector3(0f, 0f, 0f);
            }
        }
        if (change == 2)
        { 
            foreach (var child in List3)
            {
                child.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            foreach (var child in List2)
            {
                child.transform.localScale = new Vector3(0f, 0f, 0f);
            }
        }
        if (change == 3)
        {
            foreach (var child in List4)
            {
                child.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            foreach (var child in List3)
            {
                child.transform.localScale = new Vector3(0f, 0f, 0f);
            }
        }

        if (change == 4)
        {
            foreach (var child in List5)
            {
                child.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            foreach (var child in List4)
            {
                child.transform.localScale = new Vector3(0f, 0f, 0f);
            }
        }

    }

    /// <summary>
    /// Steps back one page, wrapping from the first to the fifth, showing the new page and hiding
    /// the one after it; from 0, change becomes 4, so List5 is shown and List1 hidden.
    /// </summary>
    public void BackList()
    {
        Control.instance.PlayButtonSd();
        change--;
        if (change < 0)
        {
            change = 4;
        }

        if (change == 0)
        {
            foreach (var child in List1)
            {
                child.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            foreach (var child in List2)
            {
                child.transform.localScale = new Vector3(0f, 0f, 0f);
            }
        }
        if (change == 1)
        {
            foreach (var child in List2)
            {
                child.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            foreach (var child in List3)
            {
                child.transform.localScale = new Vector3(0f, 0f, 0f);
            }
        }
        if (change == 2)
        {
            foreach (var child in List3)
            {
                child.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            foreach (var child in List4)
            {
                child.transform.localScale = new Vector3(0f, 0f, 0f);
            }
        }
        if (change == 3)
        {
            foreach (var child in List4)
            {
                child.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            foreach (var child in List5)
            {
                child.transform.localScale = new Vector3(0f, 0f, 0f);
            }
        }

        if (change == 4)
        {
            foreach (var child in List5)
            {
                child.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            foreach (var child in List1)
            {
                child.transform.localScale = new Vector3(0f, 0f, 0f);
            }
        }
    }

    /// <summary>
    /// Hair does not interact with other categories, so only its own score is refreshed before the
    /// total.
    /// </summary>
    public void HairOn()
    {
        Control.instance.PlayButtonSd();
        CheckHairPoints();
        CheckPoints();
        
    }

    /// <summary>
    /// A dress replaces shirt and trousers: any chosen shirt or trousers is cleared, and the
    /// zero-scoring option at index 0 is switched on in its place.
    /// </summary>
    public void DressOn()
    {
        Control.instance.PlayButtonSd();
        if (ShirtTG.AnyTogglesOn())
        {
            ShirtTG.SetAllTogglesOff();
            allshirts[0].isOn = true;
        }

        if(PanTG.AnyTogglesOn())
        {
            PanTG.SetAllTogglesOff();
            allpans[0].isOn = true;
        }

        if (DressTG.AnyTogglesOn())
        {
            DressTG.ActiveToggles(); 
        }

        CheckShirtPoints();
        CheckPanPoints();
        CheckDressPoints();
        CheckPoints();
    }

    /// <summary>
    /// Picking a shirt resets any dress to option 0, then refreshes both shirt and dress scores so
    /// the dress's points leave the total.
    /// </summary>
    public void ShirtOn()
    {
        Control.instance.PlayButtonSd();
        if (ShirtTG.AnyTogglesOn())
        {
            ShirtTG.ActiveToggles();
        }

        if (DressTG.AnyTogglesOn())
        {
            DressTG.SetAllTogglesOff();
            alldresses[0].isOn = true;
        }

        CheckShirtPoints();
        CheckDressPoints();
        CheckPoints();
    }

    /// <summary>
    /// Same as ShirtOn for trousers: any dress is reset to option 0 and its score refreshed.
    /// </summary>
    public void PanOn()
    {
        Control.instance.PlayButtonSd();
        if (PanTG.AnyTogglesOn())
        {
            PanTG.ActiveToggles();
        }
        
        if (DressTG.AnyTogglesOn())
        {
            DressTG.SetAllTogglesOff();
            alldresses[0].isOn = true;
        }
        CheckPanPoints();
        CheckDressPoints();
        CheckPoints();
    }

    /// <summary>
    /// Ears, shoes, necks, tops and hands are independent of other categories, so each of these
    /// handlers only refreshes its own score and the total.
    /// </summary>
    public void EarOn()
    {
        Control.instance.PlayButtonSd();
        CheckEarPoints();
        CheckPoints();
    }

    public void ShoeOn()
    {
        Control.instance.PlayButtonSd();
        CheckShoePoints();
        CheckPoints();
    }
    public void NeckOn()
    {
        Control.instance.PlayButtonSd();
        CheckNeckPoints();
        CheckPoints();
    }
    public void TopOn()
    {
        Control.instance.PlayButtonSd();
        CheckTopPoints();
        CheckPoints();
    }
    public void HandOn()
    {
        Control.instance.PlayButtonSd();
        CheckHandPoints();
        CheckPoints();
    }

    /// <summary>
    /// Takes the first hair toggle found on and maps it to a score from 12 to 18; no hair option
    /// scores 0, and with none on hairp keeps its last value. Needs at least six hair toggles.
    /// </summary>
    public void CheckHairPoints()
    {
        //hair
        if (allhairs[0].isOn)
        {
            hairp = 12;
        }
        else if (allhairs[1].isOn)
        {
            hairp = 15;
        }
        else if (allhairs[2].isOn)
        {
            hairp = 16;
        }
        else if (allhairs[3].isOn)
        {
            hairp = 17;
        }
        else if (allhairs[4].isOn)
        {
            hairp = 18;
        }
        else if (allhairs[5].isOn)
        {
            hairp = 14;
        }
        //hair
        
        
    }

    /// <summary>
    /// Index 0 sets 0 in its own test, then the chain from index 1 checks the other options in
    /// order, and the first one found on overrides it. Needs at least seven dress toggles.
    /// </summary>
    public void CheckDressPoints()
    {
        //dress
        if (alldresses[0].isOn)
        {
            dressp = 0;

        }
        if (alldresses[1].isOn)
        {
            dressp = 47;
        }
        else if (alldresses[2].isOn)
        {
            dressp = 42;
        }
        else if (alldresses[3].isOn)
        {
            dressp = 45;
        }
        else if (alldresses[4].isOn)
        {
            dressp = 46;
        }
        else if (alldresses[5].isOn)
        {
            dressp = 44;
        }
        else if (alldresses[6].isOn)
        {
            dressp = 40;
        }
        //dress
    }

    /// <summary>
    /// Same pattern as dresses: option 0 gives 0, options 1 to 6 give 19 to 23, with options 3 and
    /// 6 both worth 20.
    /// </summary>
    public void CheckShirtPoints()
    {
        //shirts
        if (allshirts[0].isOn)
        {
            shirtp = 0;
        }
        if (allshirts[1].isOn)
        {
            shirtp = 23;
        }
        else if (allshirts[2].isOn)
        {
            shirtp = 19;
        }
        else if (allshirts[3].isOn)
        {
            shirtp = 20;
        }
        else if (allshirts[4].isOn)
        {
            shirtp = 21;
        }
        else if (allshirts[5].isOn)
        {
            shirtp = 22;
        }
        else if (allshirts[6].isOn)
        {
            shirtp = 20;
        }
        //shirts
    }

    /// <summary>
    /// Trousers follow the same pattern, with options 1 to 6 scoring from 17 to 24.
    /// </summary>
    public void CheckPanPoints()
    {
        //pants
        if (allpans[0].isOn)
        {
            panp = 0;
        }

        if (allpans[1].isOn)
        {
            panp = 19;
        }
        else if (allpans[2].isOn)
        {
            panp = 20;
        }
        else if (allpans[3].isOn)
        {
            panp = 24;
        }
        else if (allpans[4].isOn)
        {
            panp = 21;
        }
        else if (allpans[5].isOn)
        {
            panp = 18;
        }
        else if (allpans[6].isOn)
        {
            panp = 17;
        }
        //pants
    }

    /// <summary>
    /// Shoes follow the same pattern, with options 1 to 6 scoring from 8 to 14.
    /// </summary>
    public void CheckShoePoints()
    { 
        //shoe
        if (allshoes[0].isOn)
        {
            shoep = 0;

        }
        if (allshoes[1].isOn)
        {
            shoep = 8;
        }
        else if (allshoes[2].isOn)
        {
            shoep = 10;
        }
        else if (allshoes[3].isOn)
        {
            shoep = 11;
        }
        else if (allshoes[4].isOn)
        {
            shoep = 13;
        }
        else if (allshoes[5].isOn)
        {
            shoep = 9;
        }
        else if (allshoes[6].isOn)
        {
            shoep = 14;
        }
        //shoe
    }

    /// <summary>
    /// Tops follow the same pattern, with options 1 to 6 scoring from 7 to 12.
    /// </summary>
    public void CheckTopPoints()
    {
        //top
        if (alltops[0].isOn)
        {
            topp = 0;

        }
        if (alltops[1].isOn)
        {
            topp = 10;
        }
        else if (alltops[2].isOn)
        {
            topp = 11;
        }
        else if (alltops[3].isOn)
        {
            topp = 12;
        }
        else if (alltops[4].isOn)
        {
            topp = 7;
        }
        else if (alltops[5].isOn)
        {
            topp = 8;
        }
        else if (alltops[6].isOn)
        {
            topp = 9;
        }
        //top
    }

    /// <summary>
    /// Necks need four toggles; options 1 to 3 score 8, 9 and 7.
    /// </summary>
    public void CheckNeckPoints()
    {
        //neck
        if (allnecks[0].isOn)
        {
            neckp = 0;
        }
        if (allnecks[1].isOn)
        {
            neckp = 8;
        }
        else if (allnecks[2].isOn)
        {
            neckp = 9;
        }
        else if (allnecks[3].isOn)
        {
            neckp = 7;
        }
        // neck
    }

    /// <summary>
    /// Ears need three toggles; options 1 and 2 score 6 and 7.
    /// </summary>
    public void CheckEarPoints()
    {
        //ear
        if (allears[0].isOn)
        {
            earp = 0;
        }
        
        if (allears[1].isOn)
        {
            earp = 6;
        }
        else if (allears[2].isOn)
        {
            earp = 7;
        }
        //ear
    }

    /// <summary>
    /// Hands need four toggles; options 1 to 3 score 5, 7 and 6.
    /// </summary>
    public void CheckHandPoints()
    {
        //hand
        if (allhands[0].isOn)
        {
            handp = 0;
        }
        if (allhands[1].isOn)
        {
            handp = 5;
        }
        else if(allhands[2].isOn)
        {
            handp = 7;
        }
        else if (allhands[3].isOn)
        {
            handp = 6;
        }
        //hand
    }
    

    /// <summary>
    /// Example: hair option 1 (15), dress option 1 (47), shoe option 4 (13) and every other
    /// category at 0 give 15 + 47 + 13 = 75.
    /// </summary>
    public void CheckPoints()
    {
        totalp = hairp + dressp + shirtp + panp + shoep + earp + neckp + handp + topp;
    }


    /// <summary>
    /// Called by the done button; plays the button sound at once and leaves the rest to ReadyNext,
    /// half a second later.
    /// </summary>
    public void DoneChange()
    {
        Control.instance.PlayButtonSd();
        StartCoroutine(ReadyNext());
    }

    /// <summary>
    /// After the delay, hides the button and reports the second character done to Control. If the
    /// first character is already done, it moves to the final step; otherwise it calls
    /// ChangeTheme1.
    /// </summary>
    IEnumerator ReadyNext()
    {
        yield return new WaitForSeconds(0.5f);
        doneBtn2.SetActive(false);
        Control.instance.DoneGirl2();
        if(Control.instance.g1done)
        {
            Control.instance.ReadytoFinal();
        }

        else
        {
            Control.instance.ChangeTheme1();
        }

    }
}
