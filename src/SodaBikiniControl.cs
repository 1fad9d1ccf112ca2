/*
 * Steps a character's dialogue through talkText on button presses and switches its animation
 * clips, showing the gau object when the last line is reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class SodaBikiniControl : MonoBehaviour
{
    string currentTalk = string.Empty;
    public Text talkSodaBikiTxt;

    public AnimationClip Cute;
    public AnimationClip Cry;

    Animator anim;

    public GameObject SodaBikiniPanelWantBear;
    
    public string[] talkText;
    bool pressedNext;
    public int talkIndex;

    public GameObject gau;
    

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();

    }
    
    public void ShowWantBearPanel()
    {
        SodaBikiniPanelWantBear.SetActive(true);
    }

    

    public void NextTalkBtn()
    {
        pressedNext = true;
        // pressedNext is set just above, so only the index limit matters, and talkText needs at
        // least eight entries. From talkIndex 0 the first press shows entry 1. The press that
        // moves 6 to 7 plays Cry, and later presses only log.
        if(pressedNext && talkIndex <7)
        {
            talkIndex ++;

            currentTalk = talkText[talkIndex];
            talkSodaBikiTxt.text = string.Empty + currentTalk;
            
            if(talkIndex == 7)
            {
                anim.CrossFade(Cry.name, 0);
                print("next Button" + currentTalk);
              
                gau.SetActive(true);
            }
        }
        else
        {
            print("End Talk");
        }
    }

    public void CuteAnimator()
    {
        anim.CrossFade(Cute.name, 0);
    }
}
