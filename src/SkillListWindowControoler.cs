/*
 * Builds a scrolling list of skill plates for one unit slot, placing the currently set skill first
 * and then the owned skills of the active tab, with at most six plates in all. CallSkillListWindow
 * records the unit, slot and index, then clears the old plates, refreshes the skill data through
 * the sort step and generates new plates. SortButton cycles the filter and rebuilds the list in
 * the same way. Each plate gets a back reference to this controller, and SkillReflesh redraws the
 * unit detail window using the stored unitID and index.
 */
using UnityEngine;

public class SkillListWindowControoler : MonoBehaviour {
    public GameObject generatePlate;
    public GameObject gridObj;
    public GameObject unitDetealWindow;
    public GameObject startPlate;
    public GameObject noSkillLabel;
    public SoundController soundController;
    
    /// <summary>
    /// World-space vertical gap between plates; plate n sits n*0.56 below startPlate, so the fourth
    /// plate (n=3) is 1.68 lower.
    /// </summary>
    private float margin = 0.56f;
    /// <summary>
    /// Grid position captured on the first build and restored on each rebuild, so a new list starts
    /// unscrolled.
    /// </summary>
    private Vector3 defaltVec;

    private bool instanceFlg = false;

    private bool showMode = false;

    private int skillPos;

    private int index;

    public int tabType;

    public GameObject sortButton;

    public UIButton[] tab;
    public UILabel[] tabText;

    public Color[] color;
    private int unitID = 0;
    private int sortNum = 0;
    public UILabel sortText;
    
    public void GetDefaltPos()
    {
        defaltVec = gridObj.transform.position;
    }
       
    private void generateSkillPlate()
    {
        int mainIndex = 0;
        int childIndex = 0;
        GlobalParam.allSellGold = 0;
        // PlayerPrefs.GetInt returns 0 for a missing key, so only an explicit -1 means the slot is
        // empty and gets no leading plate.
        if (PlayerPrefs.GetInt("skill" + index + "_" + skillPos) != -1)
        {
            GameObject plate = null;
            plate = Instantiate(generatePlate);
            plate.transform.parent = gridObj.transform;
            plate.transform.localScale = new Vector3(1, 1, 1);
            Vector3 pos = new Vector3(startPlate.transform.position.x, startPlate.transform.position.y - (childIndex * margin) , startPlate.transform.position.z);
            plate.transform.position = pos;
            plate.GetComponent<SkillListPlate>().itemIndex = 0;
            plate.GetComponent<SkillListPlate>().posIndex = 0;
            plate.GetComponent<SkillListPlate>().startPlate = startPlate;
            plate.GetComponent<SkillListPlate>().skillListWindowControoler = this;
            plate.GetComponent<SkillListPlate>().InstancePlate(PlayerPrefs.GetInt("skill" + index + "_" + skillPos),skillPos,index);
            plate.SendMessage("StartCorutin");
            // mainIndex becomes 1 here, pushing every later plate down one slot.
            mainIndex++;
        }


        if (!instanceFlg)
        {
            defaltVec = gridObj.transform.position;
            instanceFlg = true;
        }
        else
        {
            gridObj.transform.position = defaltVec;
        }

        //今見ているタブのスキルのみ生成する
        for (int i = 0; i < GetState.HaveSkillDataList.Count; i++)
        {
            if (GetState.HaveSkillDataList[i].ItemType == tabType)
            {
                if (PlayerPrefs.GetInt("HaveSkill" + GetState.HaveSkillDataList[i].ID) > 0)
                {
                    GameObject plate = null;
                    plate = Instantiate(generatePlate);
                    plate.transform.parent = gridObj.transform;
                    plate.transform.localScale = new Vector3(1, 1, 1);
                    // The offset counts the leading plate, so with one set skill the first owned
                    // skill lands at 0.56 below startPlate.
                    Vector3 pos = new Vector3(startPlate.transform.position.x, startPlate.transform.position.y - ((childIndex + mainIndex) * margin), startPlate.transform.position.z);
                    plate.transform.position = pos;
                    plate.GetComponent<SkillListPlate>().itemIndex = childIndex;
                    plate.GetComponent<SkillListPlate>().posIndex = childIndex + mainIndex;

                    plate.GetComponent<SkillListPlate>().startPlate = startPlate;
                    plate.GetComponent<SkillListPlate>().InstancePlate(GetState.HaveSkillDataList[i].ID, skillPos, index);
                    plate.GetComponent<SkillListPlate>().skillListWindowControoler = this;
                    plate.SendMessage("StartCorutin");
                    childIndex++;
                    // This caps the total at six plates: with mainIndex 1 the loop stops after
                    // five owned skills, and with mainIndex 0 it stops after six.
                    if (childIndex > (5 - mainIndex))
                    {
                        break;
                    }
                }
            }
        }
        // The empty label shows only when neither a set skill nor any owned skill of this tab
        // produced a plate.
        if (childIndex == 0 && mainIndex == 0)
        {
            noSkillLabel.SetActive(true);
        }
        else
        {
            noSkillLabel.SetActive(false);
        }
    }

    /// <summary>
    /// アイテムのリストのビュー切り分けメソッド
    /// </summary>
    /// <param name="tabNum">選択中のタブ番号</param>
    private void TabViwe(int tabNum)
    {
        // Needs tab and tabText to be the same length and color to hold at least four entries: 0
        // and 2 for the selected tab, 1 and 3 for the others.
        for (int i = 0; i < tab.Length; i++)
        {
            //0 = 色付き
            if (i == tabNum)
            {
                tab[i].defaultColor = color[0];
                tabText[i].color = color[2];
            }
            //1 = 無色 
            else
            {
                tab[i].defaultColor = color[1];
                tabText[i].color = color[3];
            }
        }
    }

    public void CallSkillListWindow(int tabNum, int _skillPos, int _unitID,int _index)
    {
        unitID = _unitID;
        skillPos = _skillPos;
        index = _index;
        // Old plates are cleared and the skill data is refreshed before generation, so the new
        // plates read the current list.
        DellListPlate();
        DoItemSort();
        generateSkillPlate();
    }

    public void SortButton()
    {
        // sortNum alternates between 0 (show all) and 1 (equippable only).
        sortNum++;
        if (sortNum > 1)
        {
            sortNum = 0;
        }
        DoItemSort();
        DellListPlate();
        generateSkillPlate();        
    }

    private void DoItemSort()
    {
        // The label and the skill data refresh only when one window or none is counted as open;
        // otherwise the earlier list and label stay in use.
        if(GlobalParam.WindowOpenCount <= 1)
        {
            switch (sortNum)
            {
                case 0:
                    if(GlobalParam.langage == 0)
                    {
                        sortText.text = "全て表示";
                    }
                    else
                    {
                        sortText.text = "Display everything";
                    }
                    GetState.GetHaveSkillData(index, true);
                    break;
                case 1:
                    if (GlobalParam.langage == 0)
                    {
                        sortText.text = "装備可能のみ";
                    }
                    else
                    {
                        sortText.text = "Can add";
                    }
                    GetState.GetHaveSkillData(index, false);
                    break;
            }
        }
    }

    
    private void DellListPlate()
    {
        //GameObjectの子要素を取得
        SkillListPlate[] childObjects = gridObj.GetComponentsInChildren<SkillListPlate>();

        foreach (var child in childObjects)
        {          
            // The plate named StartPlate is kept because every new plate is positioned relative to
            // it.
            if (child.gameObject.name != "StartPlate")
            {
                // Destroy is deferred to the end of the frame, so the old plates remain alongside
                // the new ones until then.
                Destroy(child.gameObject);
            }
        }
    }
    
    public void CloseSkillList()
    {
        GlobalParam.WindowOpenFlg = false;
        // Re-enables scrolling in the unit detail window.
        unitDetealWindow.GetComponentInChildren<UIScrollView>().enabled = true;
        gameObject.SetActive(false);
    }

    public void SkillReflesh()
    {       
        // Rebuilds the detail plate for the stored unit and index, so changes made in this list
        // appear there.
        unitDetealWindow.GetComponent<UnitDetealWindow>().InstanceDetealPlate(unitID, 0, index, false);
    }
}
