/*
 * Builds the party screen from GetState.GetMissionMember. It places one copied button plate per
 * filled slot, showing the job name and level, and clicking a plate opens the equipment screen for
 * that unit and slot.
 */
using UnityEngine;

/// <summary>
/// パーティ画面。メンバー一人につきプレートを一枚作り、プレートを押すとそのメンバーの装備画面を開く。
/// </summary>
public class TeamWindow : MonoBehaviour {
	public GameObject generatePlate;
	public GameObject gridObj;
	public GameObject startPlate;
	public UnitDetealWindow unitDetealWindow;

	private float margin = 0.3f;

	public void generateMissionMemberPlate(){
		// 前回のプレートを消す
		foreach(UIButton child in gridObj.GetComponentsInChildren<UIButton>()){
			// Destroy takes effect at the end of the frame, so the old plates are still children
			// while the new ones are added.
			Destroy(child.gameObject);
		}

		int[] member = GetState.GetMissionMember();
		for(int i = 0; i < member.Length; i++){
			// -1 marks an empty slot. Because plate positions use i, a skipped slot leaves a gap
			// in the column.
			if(member[i] == -1){
				continue;
			}
			GameObject plate = (GameObject)Instantiate(generatePlate);
			plate.name = "MemberPlate" + i;
			plate.transform.parent = gridObj.transform;
			plate.transform.localScale = new Vector3(1, 1, 1);
			// Each plate goes 0.3 below the previous one. For example, slot 2 sits at the start
			// plate's y minus 0.6.
			plate.transform.position = new Vector3(startPlate.transform.position.x, startPlate.transform.position.y - margin * i, startPlate.transform.position.z);

			// ジョブ名とレベル
			string jobName = GlobalParam.langage == 0 ? UnitData.JobNameJp[member[i]] : UnitData.JobNameEn[member[i]];
			plate.GetComponentInChildren<UILabel>().text = jobName + "  Lv" + PlayerPrefs.GetInt("unitLevel" + member[i]);

			int unitID = member[i];
			// The lambda needs copies of the loop values; a lambda capturing i directly would see
			// its final value.
			int index = i;
			plate.GetComponent<UIButton>().onClick.Add(new EventDelegate(() => OpenUnitDeteal(unitID, index)));
		}
	}

	private void OpenUnitDeteal(int unitID, int index){
		unitDetealWindow.gameObject.SetActive(true);
		unitDetealWindow.InstanceDetealPlate(unitID, 0, index, false);
	}
}
