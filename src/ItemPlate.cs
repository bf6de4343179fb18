/*
 * Displays one row ("plate") of a scrolling item list and recycles it as the list scrolls.
 * InstancePlate fills the plate from the item's row in ItemData.ItemDatas and from PlayerPrefs
 * keys for owned count, protection and equipped slot. It also picks a button mode into type, which
 * ChoiceButton and ProtectionButton read later, so InstancePlate must run before either of them.
 * Once StartCorutin has run, the UpdateFanction coroutine checks the plate every tick. When the
 * main camera did not draw the plate and it has passed a height bound, the coroutine jumps it
 * skipCount slots along the list and calls InstancePlate for the item found there.
 * OnWillRenderObject and the coroutine share the _isRendered flag.
 */
using UnityEngine;
using System.Collections;

public class ItemPlate : MonoBehaviour
{
	public UILabel itemNameLabel;									//アイテム名
	public int itemID;												//アイテムのID
	public bool getFlg;												//入手済みかどうか
	public GameObject newMark;										//NewマークのGameObject

	public UILabel[] itemTextLabel;									//スキャンしたUILabel
	public GameObject[] textObj;									//リセットするオブジェクトたち
	public GameObject BigText;										//説明文が大きい場合
	public UILabel typeLabel;										//アイテムタイプ
	public UISprite itemIconFlame;									//アイテムの枠のスプライト
	/// <summary>
	/// Indexed by the rarity column (column 4) to tint the glow sprite, so it needs an entry for
	/// every rarity value in the data.
	/// </summary>
	public Color[] FlameColor;										//アイテムの枠の色　ネットでいうレアリティ
	public UISprite itemIcon;										//アイテムのアイコン
	public UILabel HaveNum;											//所持しているアイテムの数
	public UILabel descaveryLavel;									//アイテムの出現するフロア
	public UnitDetealWindow unitDetealWindow;						//装備ウィンドウ
	public GameObject buttonObj;									//ボタンを押したときのオブジェクト
	public UILabel buttonLabel;										//ボタンのテキスト
	public UILabel raretyLabel;										//レアリティのラベル
	/// <summary>
	/// ShowRearty reads indices 0 to 5, one for each rarity from COMMON to UNIQUE.
	/// </summary>
	public Color[] rarertyColor;									//レアリティの色
	private Color defaltButtonColor;								//デフォルトのボタンの色
	public Color noSaleColor;										//売却不可時のボタンの色
	/// <summary>
	/// Starts as the type passed to InstancePlate, but InstancePlate may overwrite it. ChoiceButton
	/// and the button setup then branch on the final value.
	/// </summary>
	private int type;												//アイテムの現在のタイプ
	/// <summary>
	/// Set only in InstancePlate's sell mode (type 2). ChoiceButton passes it to the sale, and
	/// ProtectionButton uses it to rebuild the sell label.
	/// </summary>
	private int price;												//売値（ゴールド系はエリアで上がる）
	/// <summary>
	/// Equipment slot for the unit, or -1 when no slot applies. ProtectionButton treats -1 as the
	/// storage list.
	/// </summary>
	private int itemPos;											//アイテムのポジション
	public Color[] textColor;										//テキストの色
	/// <summary>
	/// Index 0 colours a stat gain and index 1 a stat loss or zero.
	/// </summary>
	public Color[] stateColor;										//ステータスの上下に応じた色
	public GameObject itemRockMark;									//プロテクトマーク
	public UISprite shaine;											//アイテムのキラキラエフェクト

	/// <summary>
	/// Captured from the glow sprite on the first InstancePlate call. Every later resize scales
	/// from this value, so sizes never compound across reuses.
	/// </summary>
	private int defoltSize;											//キラキラエフェクトのデフォルトのサイズ
	/// <summary>
	/// False until the first InstancePlate call, which records defoltSize and defaltButtonColor
	/// once, before anything changes them.
	/// </summary>
	private bool instanceFlg;										//インスタンスフラグ
	private int unitIndex;											//ユニットのインデックス
	/// <summary>
	/// Index into GetState.haveItemDataList. In the equipped-slot layout it stays one below
	/// posIndex, because row 0 holds the equipped item, which is not taken from the list.
	/// </summary>
	public int itemIndex;											//アイテムのインデックス　何番目か
	public int posIndex;											//ポジションのインデックス
	public bool corectionFlg;										//アイテム図鑑用のフラグ
	/// <summary>
	/// Seconds between coroutine ticks, and also the window in which a render must happen for the
	/// plate to count as visible.
	/// </summary>
	private float upDateTime = 0.02f;								//処理頻度の調整
	public Color blackColor;										//黒い色
	/// <summary>
	/// Set by OnWillRenderObject when the main camera draws this plate and cleared at the end of
	/// each tick. A false value at tick time therefore means the plate was not drawn during the
	/// last interval.
	/// </summary>
	private bool _isRendered = false;
	public GameObject startPlate;									//プレートの初期位置（高さ調整に使用）
	/// <summary>
	/// Vertical step between slots. A plate at posIndex 7 sits 7 × 0.355 = 2.485 units below
	/// startPlate.
	/// </summary>
	private float plateMargin = 0.355f;								//プレートの間隔（高さ調整に使用）
	/// <summary>
	/// Distance, in slots, of one recycling jump. For example, a plate at slot 0 that leaves the
	/// top moves to slot 7.
	/// </summary>
	private int skipCount = 7;										//スクロールバー操作時に何枚先に飛ばすか
	public Color noProtectColor;									//プロテクトされていないときの色
	public Color ProtectColor;										//プロテクトされているときの色

	void OnWillRenderObject()
	{
		// Only the camera tagged MainCamera counts, so draws by any other camera do not stop the
		// plate from being recycled.
		if (Camera.current.tag == "MainCamera")
		{
			_isRendered = true;
		}
	}

	/// <summary>
	/// Runs until Unity stops the coroutine. The plate is moved only when it was not drawn in the
	/// last interval, so a visible plate never jumps under the user.
	/// </summary>
	IEnumerator UpdateFanction()
	{
		while (true)
		{
			//カリングされているときのみ下の処理が走る
			if (_isRendered == false)
			{
				//プレートが上限に達したら
				if (gameObject.transform.position.y >= 1.6f)
				{
					//もし若く順位は0かつ、かつタイプが合っていなかったら(色クォス対策用)
					if (posIndex == 0 && itemPos != -1 && PlayerPrefs.GetInt("UnitItem" + unitIndex + "_" + itemPos) != -1 && type != 2)
					{
						// Offset layout: row 0 shows the equipped item, so posIndex advances by 7
						// and itemIndex by only 6. For example, slot 0 with item 0 becomes slot 7
						// with item 6, which needs at least 7 items in the list.
						if (itemIndex + skipCount - 1 < GetState.haveItemDataList.Count)
						{
							//高さの変更
							itemIndex += (skipCount - 1);
							posIndex += skipCount;
							// The position is computed from startPlate and posIndex rather than by
							// adding to the current position, so it never drifts.
							gameObject.transform.position = new Vector3(startPlate.transform.position.x, startPlate.transform.position.y - plateMargin * posIndex, startPlate.transform.position.z);
						
							//アイテムIDを取得
							itemID = GetState.haveItemDataList[itemIndex].ID;

							//インスタンスプレートを呼び出し、データを表示
							InstancePlate(itemID, false, type, itemPos, unitIndex);
						}
					}
					else
					{
						// One-to-one layout: slot 2 with item 2 becomes slot 9 with item 9, and
						// only if item 9 exists. Otherwise the plate stays where it is.
						if (itemIndex + skipCount < GetState.haveItemDataList.Count)
						{
							//高さの変更
							itemIndex += skipCount;
							posIndex += skipCount;
							gameObject.transform.position = new Vector3(startPlate.transform.position.x, startPlate.transform.position.y - plateMargin * posIndex, startPlate.transform.position.z);

							//アイテムIDを取得
							itemID = GetState.haveItemDataList[itemIndex].ID;

							//インスタンスプレートを呼び出し、データを表示
							InstancePlate(itemID, false, type, itemPos, unitIndex);
						}
					}		
				}
				//もしプレートが下限に達したら
				else if (gameObject.transform.position.y < -1.76f)
				{
					// Scrolling back moves the plate 7 slots up, but only while a list item exists
					// at the new index.
					if (itemIndex - skipCount >= 0)
					{
						//高さの変更
						itemIndex -= skipCount;
						posIndex -= skipCount;
						gameObject.transform.position = new Vector3(startPlate.transform.position.x, startPlate.transform.position.y - plateMargin * posIndex, startPlate.transform.position.z);

						//アイテムIDを取得
						itemID = GetState.haveItemDataList[itemIndex].ID;

						//インスタンスプレートを呼び出し、データを表示
						InstancePlate(itemID, false, type, itemPos, unitIndex);
					}
					else if (itemIndex - skipCount == -1 && posIndex == skipCount)
					{
						// Returns from slot 7 with item 6 to slot 0 in the offset layout. itemID
						// is not read from the list here; InstancePlate replaces it with the
						// equipped item when slot 0's equipment slot is filled.
						posIndex -= skipCount;
						itemIndex = 0;
						gameObject.transform.position = new Vector3(startPlate.transform.position.x, startPlate.transform.position.y - plateMargin * posIndex, startPlate.transform.position.z);

						//インスタンスプレートを呼び出し、データを表示
						InstancePlate(itemID, false, type, itemPos, unitIndex);
					}
				}
			}
			// Cleared after the check so that the next tick judges only draws that happen from now
			// on.
			_isRendered = false;
			yield return new WaitForSeconds (upDateTime);
		}		
	}

	//コルーチン用メソッド
	void StartCorutin()
	{
		// Starting the coroutine by its string name also lets StopCoroutine with the same name end
		// it. The plate is never recycled until this has run.
		StartCoroutine("UpdateFanction");
	}
	
	//このプレートの中身の表示を、受け取ったデータ通りに指定する
	public void InstancePlate(int ID, bool newFlg, int _type, int _itemPos, int _unitIndex)
	{
		// The arguments are stored first. The slot logic below may still replace type and itemID.
		itemID = ID;
		type = _type;
		itemPos = _itemPos;
		unitIndex = _unitIndex;
		bool noGetFlag = false;

		//アイテム図鑑のチェック
		if(!PlayerPrefs.HasKey("HaveItem" + itemID))
		{
			// No HaveItem key means the item was never obtained, so the plate shows placeholders
			// and a black icon instead of the real data.
			noGetFlag = true;
		}

		//初回フラグFLSEなら行う処理
		if (!instanceFlg)
		{
			//フラグをTRUE
			instanceFlg = true;

			//キラキラのデフォルトのサイズを取得
			defoltSize = shaine.height;

			//装備ボタンのデフォルトの色を取得
			defaltButtonColor = buttonObj.GetComponent<UIButton>().defaultColor;
		}




		//装備スロットが指定されていれば
		if(itemPos != -1)
		{
			//もし、プレート最上位かつ該当したアイテムを装備していたら、外すボタンに。そうでなければ装備出来るように。
			if(posIndex == 0)
			{
				// Only the top row of a slot list can show the equipped item. It then switches to
				// unequip mode (type 3) with the equipped ID, while every other row of a slot list
				// is forced into equip mode (type 0).
				if(PlayerPrefs.GetInt("UnitItem" + unitIndex + "_" + itemPos) != -1)
				{
					type = 3;
					itemID = PlayerPrefs.GetInt("UnitItem" + unitIndex + "_" + itemPos);
				}
				else
				{
					type = 0;
				}
			}
			else
			{
				type = 0;
			}
		}

		// Rarities outside 1 to 5 keep 0, which shrinks the glow to nothing. For example, with a
		// default size of 100, rarity 3 gives 180 × 180.
		float sizerate = 0;

		//プロテクト状態に応じた色にする
		if(itemRockMark != null)
		{
			if(PlayerPrefs.GetInt("ProtectionItem" + itemID) == 1)
			{
				itemRockMark.GetComponent<UIButton>().defaultColor = ProtectColor;
			}
			else
			{
				itemRockMark.GetComponent<UIButton>().defaultColor = noProtectColor;
			}
		}

		// Column 4 holds the rarity. The same value drives the glow colour, the glow size and
		// ShowRearty.
		switch(ItemData.ItemDatas[itemID, 4])
		{
			case 1:
				sizerate = 1.5f;
			break;

			case 2:
				sizerate = 1.65f;
			break;

			case 3:
				sizerate = 1.8f;
			break;

			case 4:
				sizerate = 2.0f;
			break;

			case 5:
				sizerate = 2.1f;
			break;
		}

		shaine.color = FlameColor[ItemData.ItemDatas[itemID, 4]];
		shaine.height = (int)(defoltSize * sizerate);
		shaine.width = (int)(defoltSize * sizerate);
		if(noGetFlag)
		{
			itemNameLabel.text = "????";
			itemNameLabel.color = noProtectColor;
			ShowRearty();
			ShowItemType();
			int iconNum = ItemData.ItemDatas[itemID, 10];
			itemIcon.spriteName = "items_" + iconNum;
			itemIcon.color = blackColor;
			// Column 5 equal to 2 selects the single large text block; any other value uses one
			// label per stat. The known-item branch makes the same choice.
			if(ItemData.ItemDatas[itemID, 5] != 2)
			{
				// itemTextLabel is indexed in step with textObj, so it needs at least as many
				// entries.
				for(int i = 0; i < textObj.Length; i++)
				{
					textObj[i].SetActive(true);
					itemTextLabel[i].text = "???";
					itemTextLabel[i].color = noProtectColor;
				}
				BigText.SetActive(false);
			}
			else
			{
				for(int i = 0; i < textObj.Length; i++)
				{
					textObj[i].SetActive(false);
				}

				BigText.SetActive(true);
				BigText.GetComponentInChildren<UILabel>().text = "???";
				BigText.GetComponentInChildren<UILabel>().color = noProtectColor;
			}


		}
		else
		{
			//GetItemDataの数値通りに代入
			if(GlobalParam.langage == 0)
			{
				itemNameLabel.text = ItemData.ItemNameJp[itemID];
			}
			else
			{
				itemNameLabel.text = ItemData.ItemNameEn[itemID];
			}
			itemNameLabel.color = ProtectColor;
			ShowRearty();

			int iconNum = ItemData.ItemDatas[itemID, 10];
			itemIcon.spriteName = "items_" + iconNum;
			itemIcon.color = ProtectColor;
			// Per-stat layout applies only to stat kinds 0 to 4 that do not use the large text
			// block. Kinds such as 6 and 7 fall through to the large text block.
			if(ItemData.ItemDatas[itemID, 0] <= 4 && ItemData.ItemDatas[itemID, 5] != 2)
			{
				//テキストとテキスト用オブジェクトの初期化
				for(int i = 0; i < textObj.Length; i++)
				{
					// Reused plates keep the previous item's text, so every stat label is reset to
					// "-" before this item's stats are written.
					textObj[i].SetActive(true);
					itemTextLabel[i].text = "-";
					itemTextLabel[i].color = noProtectColor;
				}
				BigText.SetActive(false);

				// Column 0 is both the stat kind and the label index, and column 1 is its percent
				// value. For example, kind 2 with value -5 writes "-5%" into label 2 in the loss
				// colour.
				if(ItemData.ItemDatas[itemID, 1] != 0 && ItemData.ItemDatas[itemID, 0] <= 4)
				{
					if(ItemData.ItemDatas[itemID, 1] > 0)
					{
						itemTextLabel[ItemData.ItemDatas[itemID, 0]].text = "+" + ItemData.ItemDatas[itemID, 1].ToString() + "%";
						itemTextLabel[ItemData.ItemDatas[itemID, 0]].color = stateColor[0];
					}
					else
					{
						itemTextLabel[ItemData.ItemDatas[itemID, 0]].text = ItemData.ItemDatas[itemID, 1].ToString() + "%";
						itemTextLabel[ItemData.ItemDatas[itemID, 0]].color = stateColor[1];
					}

				}

				// Columns 11 and 12 hold a second stat. Kind 4 (attack speed) is shown in seconds
				// as value / 100 with the sign flipped: 25 gives "-0.25" in the gain colour, and
				// -30 gives "+0.3" in the loss colour.
				if(ItemData.ItemDatas[itemID, 11] >= 0)
				{
					if(ItemData.ItemDatas[itemID, 11] == 4)
					{
						if(ItemData.ItemDatas[itemID, 12] > 0)
						{
							if(GlobalParam.langage == 0)
							{
								itemTextLabel[ItemData.ItemDatas[itemID, 11]].text = ItemData.ItemDatas[itemID, 12] / 100.0f * -1 + "秒";
							}
							else
							{
								itemTextLabel[ItemData.ItemDatas[itemID, 11]].text = ItemData.ItemDatas[itemID, 12] / 100.0f * -1 + " sec.";
							}

							itemTextLabel[ItemData.ItemDatas[itemID, 11]].color = stateColor[0];
						}
						else
						{
							if(GlobalParam.langage == 0)
							{
								itemTextLabel[ItemData.ItemDatas[itemID, 11]].text = "+" + ItemData.ItemDatas[itemID, 12] / 100.0f * -1 + "秒";
							}
							else
							{
								itemTextLabel[ItemData.ItemDatas[itemID, 11]].text = "+" + ItemData.ItemDatas[itemID, 12] / 100.0f * -1 + " sec.";
							}

							itemTextLabel[ItemData.ItemDatas[itemID, 11]].color = stateColor[1];
						}
					}
					else
					{
						if(ItemData.ItemDatas[itemID, 12] > 0)
						{
							itemTextLabel[ItemData.ItemDatas[itemID, 11]].text = "+" + ItemData.ItemDatas[itemID, 12].ToString() + "%";
							itemTextLabel[ItemData.ItemDatas[itemID, 11]].color = stateColor[0];
						}
						else
						{
							itemTextLabel[ItemData.ItemDatas[itemID, 11]].text = ItemData.ItemDatas[itemID, 12].ToString() + "%";
							itemTextLabel[ItemData.ItemDatas[itemID, 11]].color = stateColor[1];
						}
					}

				}
				
				// Columns 14 and 15 hold a third stat under the same rules. A kind that repeats an
				// earlier one overwrites that label.
				if(ItemData.ItemDatas[itemID, 14] >= 0)
				{
					if(ItemData.ItemDatas[itemID, 14] == 4)
					{
						if(ItemData.ItemDatas[itemID, 15] > 0)
						{
							if(GlobalParam.langage == 0)
							{
								itemTextLabel[ItemData.ItemDatas[itemID, 14]].text = ItemData.ItemDatas[itemID, 15] / 100.0f * -1 + "秒";
							}
							else
							{
								itemTextLabel[ItemData.ItemDatas[itemID, 14]].text = ItemData.ItemDatas[itemID, 15] / 100.0f * -1 + " sec.";
							}

							itemTextLabel[ItemData.ItemDatas[itemID, 14]].color = stateColor[0];
						}
						else
						{
							if(GlobalParam.langage == 0)
							{
								itemTextLabel[ItemData.ItemDatas[itemID, 14]].text = "+" + ItemData.ItemDatas[itemID, 15] / 100.0f * -1 + "秒";
							}
							else
							{
								itemTextLabel[ItemData.ItemDatas[itemID, 14]].text = "+" + ItemData.ItemDatas[itemID, 15] / 100.0f * -1 + " sec.";
							}

							itemTextLabel[ItemData.ItemDatas[itemID, 14]].color = stateColor[1];
						}

					}
					else
					{
						if(ItemData.ItemDatas[itemID, 15] > 0)
						{
							itemTextLabel[ItemData.ItemDatas[itemID, 14]].text = "+" + ItemData.ItemDatas[itemID, 15].ToString() + "%";
							itemTextLabel[ItemData.ItemDatas[itemID, 14]].color = stateColor[0];
						}
						else
						{
							itemTextLabel[ItemData.ItemDatas[itemID, 14]].text = ItemData.ItemDatas[itemID, 15].ToString() + "%";
							itemTextLabel[ItemData.ItemDatas[itemID, 14]].color = stateColor[1];
						}
					}
				}
			}
			//スキルオーブ系はここに入る
			else
			{
				//テキストとテキスト用オブジェクトの初期化
				for(int i = 0; i < textObj.Length; i++)
				{
					textObj[i].SetActive(false);
				}

				// Only the colour is set here; ShowBunasText fills the text afterwards.
				BigText.SetActive(true);
				BigText.GetComponentInChildren<UILabel>().color = ProtectColor;
			}


			// Runs after the stat labels, so in the per-stat layout its special-effect text
			// replaces the "-" in the last label.
			ShowBunasText();
			ShowItemType();
		}



		//もしアイテム図鑑シーンなら装備ボタンを非表示に
		if(Application.loadedLevelName != "Main")
		{
			// Any scene other than Main hides the button. Nothing in this method shows it again.
			buttonObj.SetActive(false);
		}


		// Type codes: 0 equip from the party inventory, 1 field inventory, 2 sell from storage, 3
		// unequip, 4 no change. Any other value hides the button. A recycled plate may still hold
		// the disabled red button of its last item, so the button starts enabled in its own colours.
		buttonObj.GetComponent<UIButton>().enabled = true;
		buttonObj.GetComponent<UIButton>().defaultColor = defaltButtonColor;
		buttonLabel.color = ProtectColor;
		switch(type)
		{
			//パーティインベントリの表示
			case 0:
				// Appends the owned count, so an item with a HaveItem value of 3 shows as
				// "Name(3)".
				itemNameLabel.text += "(" + PlayerPrefs.GetInt("HaveItem" + itemID) + ")";
			
				if(GlobalParam.langage == 0)
				{
					buttonLabel.text = "装備";
				}
				else
				{
					buttonLabel.text = "Add";
				}

				// Column 3 set to -1 means anyone may equip the item. Otherwise it must equal
				// column 9 of the open unit's UnitDatas row, or the button is disabled and turned
				// red.
				if(ItemData.ItemDatas[itemID, 3] != -1)
				{
					//用途不一致時の処理
					if(UnitData.UnitDatas[unitDetealWindow.unitID, 9] != ItemData.ItemDatas[itemID, 3])
					{
						
						buttonObj.GetComponent<UIButton>().enabled = false;					//ボタン処理OFF
						buttonObj.GetComponent<UIButton>().defaultColor = textColor[1];		//ボタン色赤に
						if(GlobalParam.langage == 0)
						{
							buttonLabel.text = "装備不可";										//ボタンテキストを変えるJP
						}
						else
						{
							buttonLabel.text = "Cannot add";									//ボタンテキストを変えるEN
						}

						buttonLabel.color = textColor[0];									//テキストを赤く
					}
				}

				break;
			//フィールドインべントリの設定
			case 1:
				break;

			//売却可能アイテム　倉庫処分用
			case 2:
				itemNameLabel.text += "(" + PlayerPrefs.GetInt("HaveItem" + itemID) + ")";
				price = ItemData.ItemDatas[itemID, 2];

				// Gold items scale by the area reached: area floor counts are summed until cleared
				// floor + 1 fits. Example: areas of 10 floors and ClearMissionID 15 give areaNum 2,
				// so the price is multiplied by 2.5. If no area fits, areaNum is the area count +
				// 1.
				if(ItemData.ItemDatas[itemID, 0] == 6)
				{
					int floorSum = 0;
					int areaNum = 1;
					int floar = PlayerPrefs.GetInt("ClearMissionID");
					for(int i = 0; i < MissionData.AreaDatas.GetLength(0); i++)
					{
						floorSum += MissionData.AreaDatas[i, 0];
						if(floar + 1 <= floorSum)
						{
							break;
						}
						areaNum++;
					}

					// The int cast drops the fraction. For example, a base price of 3 at areaNum 1
					// gives 3.75, which becomes 3.
					price = (int)(price * areaNum * 1.25f);

				}


				if(GlobalParam.langage == 0)
				{
					// [ffcc00] and [-] are NGUI colour tags around the price.
					buttonLabel.text = "売却\n[ffcc00]" + price + "G[-]";
				}
				else
				{
					buttonLabel.text = "Sell\n[ffcc00]" + price + "G[-]";
				}



				//プロテクト時の処理
				if(PlayerPrefs.GetInt("ProtectionItem" + itemID) == 1)
				{
					// A protected item keeps its sell label but cannot be pressed;
					// ProtectionButton reverses this when protection is removed.
					buttonObj.GetComponent<UIButton>().enabled = false;					//ボタン処理OFF
					buttonObj.GetComponent<UIButton>().defaultColor = noSaleColor;		//ボタン色を売却不可の色に

					if(GlobalParam.langage == 0)
					{
						buttonObj.GetComponentInChildren<UILabel>().text = "売却不可";												//ボタンテキストを変えるJP
					}
					else
					{
						buttonObj.GetComponentInChildren<UILabel>().text = "Not sold";												//ボタンテキストを変えるEN
					}
				}
				else
				{
					buttonObj.GetComponent<UIButton>().enabled = true;					//ボタン処理ON
					buttonObj.GetComponent<UIButton>().defaultColor = defaltButtonColor;
				}
			break;

			//装備済み現在の表示
			case 3:
				if(GlobalParam.langage == 0)
				{
					buttonLabel.text = "外す";												//ボタンテキストを変えるJP
				}
				else
				{
					buttonLabel.text = "Unlock";												//ボタンテキストを変えるEN
				}

				break;
			case 4:
				break;
			default:
				// Any type other than 0 to 4 hides the button.
				buttonObj.SetActive(false);
				break;

		}

		if(newFlg)
		{
			//trueならNewマークを表示
			newMark.SetActive(true);
		}
		else
		{
			newMark.SetActive(false);
		}

		// Collection mode only. Column 16 holds a starting area: -1 hides the label, and 31 or
		// more marks the tower set, whose area numbers are counted from 31.
		if(corectionFlg)
		{
			descaveryLavel.gameObject.SetActive(true);
			if(GlobalParam.langage == 0)
			{
				if(ItemData.ItemDatas[itemID, 16] >= 31)
				{
					descaveryLavel.text = "出現フロア(神の塔)\n";
				}
				else
				{
					descaveryLavel.text = "出現フロア\n";
				}
			}
			else
			{
				if(ItemData.ItemDatas[itemID, 16] >= 31)
				{
					descaveryLavel.text = "Floor(s) where this item appears.(The god's tower)\n";
				}
				else
				{
					descaveryLavel.text = "Floor(s) where this item appears.\n";
				}
			}

			if(ItemData.ItemDatas[itemID, 16] == -1)
			{
				descaveryLavel.gameObject.SetActive(false);
			}
			else
			{
				string endFloorString = string.Empty;
				
				if(ItemData.ItemDatas[itemID, 4] == 5)
				{
					//追加　塔対応
					if(ItemData.ItemDatas[itemID, 16] >= 31)
					{
						// Rarity 5 spans 8 areas in the tower. For example, if areaBetweem were 5,
						// area 33 would give F10 - F49; areas of 61 or more show an open end.
						endFloorString = (((ItemData.ItemDatas[itemID, 16] - 31) + 8) * GlobalParam.areaBetweem - 1).ToString();

						if(ItemData.ItemDatas[itemID, 16] >= 61)
						{
							endFloorString = "???";
						}

						descaveryLavel.text += "F" + (ItemData.ItemDatas[itemID, 16] - 31) * GlobalParam.areaBetweem
							+ " - F" + endFloorString;

					}
					//塔以外なら
					else
					{
						// Rarity 5 outside the tower spans 6 areas, with the end capped at 149.
						// For example, if areaBetweem were 5, area 2 would give F10 - F39.
						if((ItemData.ItemDatas[itemID, 16] + 6) * GlobalParam.areaBetweem - 1 > 149)
						{
							endFloorString = "149";
						}
						else
						{
							endFloorString = ((ItemData.ItemDatas[itemID, 16] + 6) * GlobalParam.areaBetweem - 1).ToString();
						}
						
						descaveryLavel.text += "F" + ItemData.ItemDatas[itemID, 16] * GlobalParam.areaBetweem
							+ " - F" + endFloorString;
					}
				}
				else
				{
					if(ItemData.ItemDatas[itemID, 16] >= 31)
					{
						// Other rarities span 3 areas in the tower, and areas of 58 or more show
						// an open end.
						endFloorString = (((ItemData.ItemDatas[itemID, 16] - 31) + 3) * GlobalParam.areaBetweem - 1).ToString();
						if(ItemData.ItemDatas[itemID, 16] >= 58)
						{
							endFloorString = "???";
						}

						descaveryLavel.text += "F" + (ItemData.ItemDatas[itemID, 16] - 31) * GlobalParam.areaBetweem
							+ " - F" + endFloorString;
					}
					else
					{
						// Other rarities span 3 areas outside the tower, capped at 149. For
						// example, if areaBetweem were 5, area 4 would give F20 - F34, and area 28
						// would compute 154 and show 149.
						endFloorString = ((ItemData.ItemDatas[itemID, 16] + 3) * GlobalParam.areaBetweem - 1).ToString();
						if((ItemData.ItemDatas[itemID, 16] + 3) * GlobalParam.areaBetweem - 1 > 149)
						{
							endFloorString = "149";
						}
						
						descaveryLavel.text += "F" + ItemData.ItemDatas[itemID, 16] * GlobalParam.areaBetweem
							+ " - F" + endFloorString;
					}
				}
			}
		}

		
	}

	//いずれかのテキストボタンが押されたら（UIButtonで対応できなかったので）
	public void ChoiceButton()
	{
		// Types 1 and 4 do nothing, so their button has no effect.
		switch(type)
		{
		    //パーティインベントリ
			case 0:
				//ウィンドウが開いていて、かつアイテムを所持している場合
				if(GlobalParam.WindowOpenCount == 1 && PlayerPrefs.GetInt("HaveItem" + itemID) > 0)
				{
					// Runs only with exactly one window open and at least one copy owned. The
					// counter is raised afterwards so a second press cannot open the window again.
					unitDetealWindow.OpenChangeItemWindow(itemID, itemPos);
					//アイテム選択画面にしているのでインクリメント
					GlobalParam.WindowOpenCount++;
				}
			break;

			//売却処理時
			case 2:
				Debug.Log(GlobalParam.WindowOpenCount);
				//売却用ウィンドウがひょうじされていなかったら
				if(GlobalParam.WindowOpenCount == 0)
				{
					int haveNum = PlayerPrefs.GetInt("HaveItem" + itemID);
					//所持数が2つ以上なら
					if(haveNum > 1)
					{
						// With two or more owned, one copy is sold and the label count is lowered
						// locally, so the plate stays. For example, 3 owned becomes "Name(2)".
						GameObject.FindWithTag("MainControoler").GetComponent<ShopControoler>().ItemSell(itemID, false, price);
						haveNum -= 1;

						if(GlobalParam.langage == 0)
						{
							itemNameLabel.text = ItemData.ItemNameJp[itemID] + "(" + haveNum + ")";
						}
						else
						{
							itemNameLabel.text = ItemData.ItemNameEn[itemID] + "(" + haveNum + ")";
						}
					}
					//所持数が1つ以下なら
					else
					{
						// This branch passes true as the second argument, and only here do one or
						// no copies remain.
						GameObject.FindWithTag("MainControoler").GetComponent<ShopControoler>().ItemSell(itemID, true, price);
					}
				}
			break;

			//外すアイテム
			case 3:
				//装備変更ウィンドウが開いていたら
				if(GlobalParam.WindowOpenCount == 1)
				{
					//アイテムを外すメソッドを呼び、装備変更ウィンドウを表示
					unitDetealWindow.OutQuiteItem(itemPos, unitIndex);

					//スクロールバーを操作可能にする
					unitDetealWindow.gameObject.GetComponentInChildren<UIScrollView>().enabled = true;
				}
			break;
		}


	}

	/// <summary>
	/// Writes the bonus text for the current itemID: either the large block, the last stat label,
	/// or a fixed sentence for kinds 6 and 7. Any other kind over 4 leaves the large block's text
	/// as it was.
	/// </summary>
	void ShowBunasText()
	{
		//スキルオーブ以外
		if(GlobalParam.langage == 0)
		{
			if(ItemData.ItemDatas[itemID, 0] <= 4)
			{
				if(ItemData.ItemDatas[itemID, 5] == 2)
				{
					string bonusText = BuildBunasTextJP(0);
					// The large block lists the stats in columns 0, 11 and 14 on separate lines,
					// skipping any whose kind is -1.
					if(ItemData.ItemDatas[itemID, 11] != -1)
					{
						bonusText += "\n";
						bonusText += BuildBunasTextJP(11);
					}
					
					if(ItemData.ItemDatas[itemID, 14] != -1)
					{
						bonusText += "\n";
						bonusText += BuildBunasTextJP(14);
					}
					BigText.GetComponentInChildren<UILabel>().text = bonusText;
				}
				else
				{
					// Column 7 holds the special-effect kind and column 8 its value, and the text
					// goes into the last stat label.
					if(ItemData.ItemDatas[itemID, 7] != -1)
					{
						itemTextLabel[itemTextLabel.Length - 1].color = ProtectColor;
						string bonusText = "特殊効果:";
						bonusText += BuildBunasTextJP(7);
						itemTextLabel[itemTextLabel.Length - 1].text = bonusText;
					}
					else
					{
						itemTextLabel[itemTextLabel.Length - 1].text = "特殊効果:なし";
					}
				}
			}
			else
			{
				switch(ItemData.ItemDatas[itemID, 0])
				{
				//ゴールド効果
				case 6:
					// Column 1 holds the gold amount here. For example, 5 reads as "5G"
					// highlighted.
					BigText.GetComponentInChildren<UILabel>().text = "敵を倒したときに得るゴールドが[fff700]" + ItemData.ItemDatas[itemID, 1] + "G[-]増える";
					break;
					
					//回復効果
				case 7:
					BigText.GetComponentInChildren<UILabel>().text = "毎秒HPが[fff700]" + ItemData.ItemDatas[itemID, 1] + "[-]回復する";
					break;
				}
			}
		}
		else
		{
			if(ItemData.ItemDatas[itemID, 0] <= 4)
			{
				if(ItemData.ItemDatas[itemID, 5] == 2)
				{
					string bonusText = BuildBunasTextEn(0);
					if(ItemData.ItemDatas[itemID, 11] != -1)
					{
						bonusText += "\n";
						bonusText += BuildBunasTextEn(11);
					}
					
					if(ItemData.ItemDatas[itemID, 14] != -1)
					{
						bonusText += "\n";
						bonusText += BuildBunasTextEn(14);
					}
					BigText.GetComponentInChildren<UILabel>().text = bonusText;
				}
				else
				{
					if(ItemData.ItemDatas[itemID, 7] != -1)
					{
						itemTextLabel[itemTextLabel.Length - 1].color = ProtectColor;
						string bonusText = "Special effects:\n";
						bonusText += BuildBunasTextEn(7);
						itemTextLabel[itemTextLabel.Length - 1].text = bonusText;
					}
					else
					{
						itemTextLabel[itemTextLabel.Length - 1].text = "Special effects:\nNone.";
					}
				}
			}
			else
			{
				switch(ItemData.ItemDatas[itemID, 0])
				{
				//ゴールド効果
				case 6:
					BigText.GetComponentInChildren<UILabel>().text = "The gold obtained for destroying a monster will increase by [fff700]" + ItemData.ItemDatas[itemID, 1] + "G[-].";
					break;
					
					//回復効果
				case 7:
					BigText.GetComponentInChildren<UILabel>().text = "HP is restored by [fff700]" + ItemData.ItemDatas[itemID, 1] + "[-] each sec.";
					break;
				}
			}
		}


	}
	
	/// <summary>
	/// kindColumn is the column holding the stat kind, and kindColumn + 1 holds its value. Attack speed puts the
	/// sign on the seconds text: 25 gives "[fff700]-25秒[-]", and -30 has its minus removed to give
	/// "[00ccff]+30秒[-]". The brackets are NGUI colour tags.
	/// </summary>
	string BuildBunasTextJP(int kindColumn)
	{
		string bunasText = string.Empty;
		
		// A kind outside 0 to 4 adds no name, so only the coloured value is returned. A value of 0
		// takes the non-positive branch, giving "[00ccff]0[-]", or "+0秒" for attack speed.
		switch(ItemData.ItemDatas[itemID, kindColumn])
		{
		case 0:
			bunasText += "基本攻撃力";
			break;
			
		case 1:
			bunasText += "基本防御力";
			break;
			
		case 2:
			bunasText += "基本HP";
			break;
			
		case 3:
			bunasText += "基本器用さ";
			break;
			
		case 4:
			bunasText += "攻撃速度";
			break;
			
			
		}
		
		//攻撃速度のみ秒数表示
		if(ItemData.ItemDatas[itemID, kindColumn] != 4)
		{
			if(ItemData.ItemDatas[itemID, kindColumn + 1] > 0)
			{
				bunasText += "[fff700]+" + ItemData.ItemDatas[itemID, kindColumn + 1].ToString() + "[-]";
			}
			else
			{
				bunasText += "[00ccff]" + (ItemData.ItemDatas[itemID, kindColumn + 1]).ToString() + "[-]";
			}
		}
		else
		{
			if(ItemData.ItemDatas[itemID, kindColumn + 1] > 0)
			{
				bunasText += "[fff700]-" + ItemData.ItemDatas[itemID, kindColumn + 1].ToString() + "秒[-]";
			}
			else
			{
				bunasText += "[00ccff]+" + (ItemData.ItemDatas[itemID, kindColumn + 1]).ToString().Replace("-", string.Empty) + "秒[-]";
			}
		}
		
		return bunasText;
	}
	
	
	
	/// <summary>
	/// Same rules as the Japanese builder, with a trailing period. For example, kind 0 with value
	/// 12 gives "Basic ATK [fff700]+12[-]."
	/// </summary>
	string BuildBunasTextEn(int kindColumn)
	{
		string bunasText = string.Empty;
		
		switch(ItemData.ItemDatas[itemID, kindColumn])
		{
		case 0:
			bunasText += "Basic ATK ";
			break;
			
		case 1:
			bunasText += "Basic DEF ";
			break;
			
		case 2:
			bunasText += "Basic HP ";
			break;
			
		case 3:
			bunasText += "基本器用さ";
			break;
			
		case 4:
			bunasText += "Attack speed ";
			break;
			
			
		}
		
		//攻撃速度のみ秒数表示
		if(ItemData.ItemDatas[itemID, kindColumn] != 4)
		{
			if(ItemData.ItemDatas[itemID, kindColumn + 1] > 0)
			{
				bunasText += "[fff700]+" + ItemData.ItemDatas[itemID, kindColumn + 1].ToString() + "[-].";
			}
			else
			{
				bunasText += "[00ccff]" + (ItemData.ItemDatas[itemID, kindColumn + 1]).ToString() + "[-].";
			}
		}
		else
		{
			if(ItemData.ItemDatas[itemID, kindColumn + 1] > 0)
			{
				bunasText += "[fff700]-" + ItemData.ItemDatas[itemID, kindColumn + 1].ToString() + " sec.[-]";
			}
			else
			{
				bunasText += "[00ccff]+" + (ItemData.ItemDatas[itemID, kindColumn + 1]).ToString().Replace("-", string.Empty) + " sec.[-]";
			}
		}
		
		return bunasText;
	}
	
	/// <summary>
	/// Column 6 holds the equipment category, 0 to 14. Any other value leaves the text from the
	/// plate's previous item.
	/// </summary>
	void ShowItemType()
	{
		typeLabel.color = ProtectColor;
		
		if(GlobalParam.langage == 0)
		{
			switch(ItemData.ItemDatas[itemID, 6])
			{
			case 0:
				typeLabel.text = "剣";
				break;
				
			case 1:
				typeLabel.text = "槍";
				break;
				
			case 2:
				typeLabel.text = "斧";
				break;
				
			case 3:
				typeLabel.text = "短剣";
				break;
				
			case 4:
				typeLabel.text = "鈍器";
				break;
				
			case 5:
				typeLabel.text = "弓";
				break;
				
			case 6:
				typeLabel.text = "杖";
				break;
				
			case 7:
				typeLabel.text = "体防具";
				break;
				
			case 8:
				typeLabel.text = "盾";
				break;
				
			case 9:
				typeLabel.text = "腕防具";
				break;
				
			case 10:
				typeLabel.text = "脚防具";
				break;
				
			case 11:
				typeLabel.text = "頭防具";
				break;
				
			case 12:
				typeLabel.text = "指輪";
				break;
				
			case 13:
				typeLabel.text = "飾り";
				break;
				
			case 14:
				typeLabel.text = "霊薬";
				break;
			}
		}
		else
		{
			switch(ItemData.ItemDatas[itemID, 6])
			{
			case 0:
				typeLabel.text = "Sword";
				break;
				
			case 1:
				typeLabel.text = "Spear";
				break;
				
			case 2:
				typeLabel.text = "Axe";
				break;
				
			case 3:
				typeLabel.text = "Dagger";
				break;
				
			case 4:
				typeLabel.text = "鈍器";
				break;
				
			case 5:
				typeLabel.text = "弓";
				break;
				
			case 6:
				typeLabel.text = "Wand";
				break;
				
			case 7:
				typeLabel.text = "Armor";
				break;
				
			case 8:
				typeLabel.text = "Shield";
				break;
				
			case 9:
				typeLabel.text = "Arm";
				break;
				
			case 10:
				typeLabel.text = "Legs";
				break;
				
			case 11:
				typeLabel.text = "Helmet";
				break;
				
			case 12:
				typeLabel.text = "Ring";
				break;
				
			case 13:
				typeLabel.text = "Accessories";
				break;
				
			case 14:
				typeLabel.text = "Elixir";
				break;
			}
		}
	}

	/// <summary>
	/// Column 4 picks both the rarity name and its colour. Values outside 0 to 5 leave the previous
	/// item's label.
	/// </summary>
	void ShowRearty()
	{
		switch(ItemData.ItemDatas[itemID, 4])
		{
		//コモン
		case 0:
			raretyLabel.text = "COMMON";
			raretyLabel.color = rarertyColor[0];
			break;
			
		//アンコモン
		case 1:
			raretyLabel.text = "UNCOMMON";
			raretyLabel.color = rarertyColor[1];
			break;
			
		//レア
		case 2:
			raretyLabel.text = "RARE";
			raretyLabel.color = rarertyColor[2];
			break;
			
		//スーパーレア
		case 3:
			raretyLabel.text = "S.RARE";
			raretyLabel.color = rarertyColor[3];
			break;
			
		//レジェンド
		case 4:
			raretyLabel.text = "LEGEND";
			raretyLabel.color = rarertyColor[4];
			break;
			
		//ユニーク
		case 5:
			raretyLabel.text = "UNIQUE";
			raretyLabel.color = rarertyColor[5];
			break;
		}
	}
	
	//プロテクトボタン
	public void ProtectionButton()
	{
		//プロテクトされている場合
		if(PlayerPrefs.GetInt("ProtectionItem" + itemID) == 1)
		{
			// The key is deleted rather than set to 0. InstancePlate and this method only test for
			// 1, so both mean unprotected.
			PlayerPrefs.DeleteKey("ProtectionItem" + itemID);
			itemRockMark.GetComponent<UIButton>().defaultColor = noProtectColor;
			//倉庫
			if(itemPos == -1)
			{
				//売却可能を示すボタンに戻す
				if(GlobalParam.langage == 0)
				{
					// Restores the sell label using the price last computed by InstancePlate for
					// this plate.
					buttonLabel.text = "売却\n[ffcc00]" + price + "G[-]";
				}
				else
				{
					buttonLabel.text = "Sell\n[ffcc00]" + price + "G[-]";
				}
				buttonObj.GetComponent<UIButton>().enabled = true;					//ボタン処理ON
				buttonObj.GetComponent<UIButton>().defaultColor = defaltButtonColor;
			}
		}
		else
		{
			PlayerPrefs.SetInt("ProtectionItem" + itemID, 1);
			itemRockMark.GetComponent<UIButton>().defaultColor = ProtectColor;

			if(itemPos == -1)
			{
				// && binds tighter than ||. Since the key was just set to 1, the test reduces to a
				// kind other than 6, or an ID equal to the one named.
				if(PlayerPrefs.GetInt("ProtectionItem" + itemID) == 1 && ItemData.ItemDatas[itemID, 0] != 6 || itemID == 2073)
				{
					buttonObj.GetComponent<UIButton>().enabled = false;					//ボタン処理OFF
					buttonObj.GetComponent<UIButton>().defaultColor = noSaleColor;		//ボタン色を売却不可の色に

					if(GlobalParam.langage == 0)
					{
						buttonObj.GetComponentInChildren<UILabel>().text = "売却不可";												//ボタンテキストを変えるJP
					}
					else
					{
						buttonObj.GetComponentInChildren<UILabel>().text = "Not sold";												//ボタンテキストを変えるEN
					}
				}
			}
		}
	}
}
