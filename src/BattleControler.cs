/*
 * Runs one dungeon floor's battle as a Unity component. Start works out from the floor number and
 * saved clear progress whether the floor is a boss floor, picks background music, and shows or
 * hides the party and enemy objects. StartBattle pushes the units off their rest positions and
 * sets battleFlg, and Update does nothing until that flag is set. Update is a two-phase step
 * machine over GlobalParam.nowStep and nextStep. A step moves from standby (units slide in) to
 * battle (until cost reaches maxCost) to end (units slide out, progress is saved, objects are
 * destroyed, then either a story scene loads or a floor-add is requested).
 */
using UnityEngine ;

//##############*ダンジョンバトルを管理するコントローラ」#############

public class BattleControler:MonoBehaviour{

		
		//###*プレイヤーと敵オブジェクト*###
		public GameObject[]  playerObj,enemyObj;
		
		/// <summary>
		/// Used for sound changes, the shared black fade sheet and the tutorial window.
		/// </summary>
		public GameControoler gameControoler ; 
		
		/// <summary>
		/// Taken from this same GameObject in Start and also handed to EnemyDataBuilder and
		/// SkillMaster, so those classes draw through the same view.
		/// </summary>
		BattleViwe battleView ;
		
		float moveTime ;
		/// <summary>
		/// Horizontal offset applied in StartBattle: players start this far right of their rest x
		/// and enemies this far left, then DansionStartMove slides them back.
		/// </summary>
		float startPosX= 0.6f ;
		
		/// <summary>
		/// Gate for all of Update. It is set only by StartBattle and cleared when the end sequence
		/// finishes, which stops the step machine for this floor.
		/// </summary>
		public bool battleFlg ;
		
		/// <summary>
		/// Sized from the enemy count at construction. InstancePos replaces it using the saved
		/// EnemyNum, so the saved count must not exceed the enemyObj length.
		/// </summary>
		float[] enemyDefaltXPos=new float[GlobalParam.enemyPartyNum];
		float[] playerDefaltXPos=new float[GlobalParam.playerPartyNum];
		
		/// <summary>
		/// Seconds spent in the standby step before the battle step is requested.
		/// </summary>
		float gameStandyTime=1.5f ;
		
		bool startFlg ;
		/// <summary>
		/// Arms the slide animations. It is set on standby entry and, during the end step, only 2.5
		/// seconds after entry via CallEndMoveFlg, so the exit slide waits for the end text.
		/// </summary>
		bool endMoveFlg ;
			
		//フードアウト
		public GameObject fedaBlackSeet ;
					
		public int getNewSkillID = -1 ;
		
		float waityAddTime,healAddTime ;
		//テキストウインドウ
		public GameObject textWindow ;
		public GameObject skillBackSeet,resultPlate ;
		bool textShowFlg ;
		float textShowAddTime ;
		public GameObject skillButtonObj ;
		public bool enemyDeadFlg ;
		public UISprite playerSprite ;
		
			public GameObject tyutorealTextWindow, tyutorealPanel ;
		 int tyutorealNum ;
		
		//スキルエフェクト
		float skillEffctAddTime ;
		public GameObject skillGetEff ;
		bool skillEffectFlg ;
		bool deadPointFlg ;
		int HealPoint ;
		//リトライボタン表示
		public GameObject RetrunButton ;
		
		public GameObject tyutorealHand ;
		
		
			/// <summary>
			/// Unity calls this before the first Update, so the boss flag and visibility are
			/// settled before StartBattle or CallEvent run.
			/// </summary>
			void Start(){
					
					//エネミースタート
					EnemyDataBuilder.InstanceEnemyData();
			
					battleView = GetComponent<BattleViwe>();
					EnemyDataBuilder.battleView=battleView;
					SkillMaster.battleVewer = battleView;
						
					if(GlobalParam.SPDansionFlg){
							// Boss floor needs three things: the floor is a multiple of
							// areaBetweem, the floor has not been cleared yet, and it is not floor
							// 0. With areaBetweem 10, floor 20 is a boss while ClearSPDungeonID is
							// below 20, and it stops being one once 20 is saved as cleared.
							if(GlobalParam.floorCount%GlobalParam.areaBetweem == 0 && PlayerPrefs.GetInt("ClearSPDungeonID")<GlobalParam.floorCount && GlobalParam.floorCount != 0){
									GlobalParam.bossFlg = true ;
									if(GlobalParam.floorCount == 100){
										gameControoler.soundControoler.CallBGMChange(2);
									}else{
										gameControoler.soundControoler.CallBGMChange(1);
										
									}
									
							}else{
									GlobalParam.bossFlg = false;
							
									if(GlobalParam.floorCount<100){
										gameControoler.soundControoler.CallBGMChange(5);
									}else{
										gameControoler.soundControoler.CallBGMChange(6);
										
									}
							
							}
					}else{
							// Same boss rule as the special dungeon, checked against the normal
							// ClearMissionID progress; every 50th boss floor gets track 2 instead
							// of 1.
							if(GlobalParam.floorCount%GlobalParam.areaBetweem == 0 && PlayerPrefs.GetInt("ClearMissionID")<GlobalParam.floorCount && GlobalParam.floorCount != 0){
									
									GlobalParam.bossFlg = true ;
									
									if(GlobalParam.floorCount%50 == 0){
											
											gameControoler.soundControoler.CallBGMChange(2);
											
									}else{
										
											gameControoler.soundControoler.CallBGMChange(1);
											
									}
									
									
							}else{
									
									GlobalParam.bossFlg = false;
									gameControoler.soundControoler.CallBGMChange(0);
								
							
							}
					
					}
					
					
					// Only slots below playerPartyNum are touched. A slot is shown when column 0
					// of its BattleData row is not -1, and its sprite stays disabled until
					// InstancesPrite is sent later.
					for(int i=0;i<playerObj.Length;i++){
				
						if(i<GlobalParam.playerPartyNum){
									
									if(GlobalParam.BattleData[i,0]!=-1){
										
											playerObj[i].SetActive(true); 
											
										
										playerObj[i].GetComponent<UISprite>().enabled = false ;
							
									}else{
								
										playerObj[i].SetActive(false); 
						
									}
						
						
						}
					
						
					}
					
					
					// Enemy slots below enemyPartyNum are activated with hidden sprites and the
					// rest are deactivated; CallEvent later sends InstancesPrite to the active
					// ones.
					for(int i=0;i<enemyObj.Length;i++){
				
									if(i<GlobalParam.enemyPartyNum){
									
									
										enemyObj[i].SetActive(true); 
										
										
										enemyObj[i].GetComponent<UISprite>().enabled = false ;
							
									}else{
								
										enemyObj[i].SetActive(false); 
						
									}
					
						
					}
					
				
					
					// The hand pointer stays visible until the tutorial flag reaches 2, which
					// AttackButton sets after the fifth counted attack.
					if(PlayerPrefs.GetInt("TrainingTyutorealFlg0")<2){
					
							tyutorealHand.SetActive(true);
					
					}
			
			}
			
		
			
				/// <summary>
				/// Fills GlobalParam.objDefaltPos with current positions, players first and then
				/// enemies at offset playerPartyNum. StartBattle and AddMenber read this array, so
				/// it must run before them.
				/// </summary>
				void InstancePos(){
					
					GlobalParam.enemyPartyNum = PlayerPrefs.GetInt("EnemyNum");
					
					enemyDefaltXPos=new float[GlobalParam.enemyPartyNum];
					
					GlobalParam.objDefaltPos = new Vector3[GlobalParam.playerPartyNum+GlobalParam.enemyPartyNum];
					
					// Bounded by playerObj.Length while the array is sized by playerPartyNum, so
					// the two must agree for the indices to line up.
					for(int i=0;i<playerObj.Length;i++){
						
							GlobalParam.objDefaltPos[i] = playerObj[i].transform.position;
							
					}
					
					for(int i=0;i<GlobalParam.enemyPartyNum;i++){
			
						
							GlobalParam.objDefaltPos[i+GlobalParam.playerPartyNum] = enemyObj[i].transform.position;
						
					}
				
					
			}
			
			
						/// <summary>
						/// Records each unit's rest x from objDefaltPos, then moves it off screen
						/// by startPosX so DansionStartMove can slide it back. Setting battleFlg
						/// last starts the step machine.
						/// </summary>
						void StartBattle(){

							for(int i=0;i<GlobalParam.playerPartyNum;i++){
						
									if(playerObj[i].activeSelf){
								
											playerDefaltXPos[i] = GlobalParam.objDefaltPos[i].x ;
											playerObj[i].SendMessage("InstancesPrite");
											
											
											// Living players are offset for the slide-in; a player
											// at 0 HP is not moved and gets Restart instead.
											if(GlobalParam.BattleData[i,(int)BattleDataGlobalParam.Param.CURRENT_HP]>0){
												
														playerObj[i].transform.position = new Vector3(playerObj[i].transform.position.x+startPosX,playerObj[i].transform.position.y,playerObj[i].transform.position.z) ;
											
											}else{
											
														//リスタート
														playerObj[i].SendMessage("Restart");
											
											}
									
									}
							
								
							}
							
							
							// Enemies are offset without an HP check, unlike players.
							for(int i=0;i<GlobalParam.enemyPartyNum;i++){
					
							
							enemyDefaltXPos[i] = GlobalParam.objDefaltPos[i+GlobalParam.playerPartyNum].x ;
							
							enemyObj[i].transform.position = new Vector3(enemyObj[i].transform.position.x-startPosX,enemyObj[i].transform.position.y,enemyObj[i].transform.position.z) ;
							
							
							}
					
							battleFlg = true; 
							
						
		
				}
				
				
				
		//#############################ここがメインルーチン##########################
			
				void Update (){
					
				
				
					
					// When nextStep is NONE, the current step's per-frame work runs. Otherwise the
					// else branch runs nextStep's entry work once and promotes it. Any step change
					// therefore takes effect over two frames: first the entry, then steady
					// updates.
					if(battleFlg){
			//***通常時***
				if(GlobalParam.nextStep == GlobalParam.STEP.NONE ){
					
						
				
						switch (GlobalParam.nowStep){
						
						
								
								
							case GlobalParam.STEP.BATTLESTANDY:
									
						
										if(endMoveFlg)
										{
											// upCount grows by one each frame, so
											// DansionStartMove's step shrinks over time and the
											// units decelerate.
											upCount ++ ;
											DansionStartMove();
											
										}
									
									
								//ダンジョンセット//ファードイン
								waityAddTime+=Time.deltaTime;
								
								// Once 1.5 s pass, the battle step is requested and the standby
								// counters reset so a later standby starts fresh.
								if(waityAddTime>gameStandyTime){
					
									GlobalParam.nextStep = GlobalParam.STEP.BATTLE;
									
									waityAddTime = 0 ;
									
									endMoveFlg = false ;
									
										moveTime = 0 ;
										
										upCount = 0 ;
								
								}

								break ;
								
									
								case GlobalParam.STEP.BATTLE:
									
									if(!GlobalParam.retrunFlg){
											//パーティが死んだら終了
											if(GlobalParam.cost>=GlobalParam.maxCost){
												
												GlobalParam.nextStep = GlobalParam.STEP.BATTLEEND;
												
											}else if(GlobalParam.cost<GlobalParam.maxCost){
												
												//思考時間処理 
												GlobalParam.cost-=2;
												
												
											}
									}
									
									
									break ;
											
								
								case GlobalParam.STEP.BATTLEEND:
									
										// Stays idle until CallEndMoveFlg fires 2.5 s after the
										// end step's entry.
										if(endMoveFlg){
											
												upCount ++ ;
												moveTime += Time.deltaTime ;
													DansionClearMove();
													
												
												//ダンジョンエンド//ファードアウト
												if(moveTime >0.5f){
													if(GlobalParam.SPDansionFlg){
													PlayerPrefs.SetInt("ClearSPDungeonID", GlobalParam.floorCount);
													GlobalParam.floorCount++ ;
													GlobalParam.floorPosID++;
													}else{
													PlayerPrefs.SetInt("ClearMissionID", GlobalParam.floorCount);
													if(GlobalParam.floorCount<150){
													GlobalParam.floorCount++ ;
													GlobalParam.floorPosID++;
													}
													
													}
													
													if(GlobalParam.bossFlg){
														PlayerPrefs.SetInt("DefeatBossCount",PlayerPrefs.GetInt("DefeatBossCount")+1);
													}
													
													//*敵の数を増やす処理-*//
													
													switch(GlobalParam.floorCount){
														
														case 5:
														if(PlayerPrefs.GetInt("EnemyNum")<2){
														PlayerPrefs.SetInt("EnemyNum",2);
														GlobalParam.enemyPartyNum = 2 ;
														}
														break ;
														case 15:
															if(PlayerPrefs.GetInt("EnemyNum")<3){
															PlayerPrefs.SetInt("EnemyNum",3);
															GlobalParam.enemyPartyNum = 3 ;
															}
														break ;
														case 25:
															if(PlayerPrefs.GetInt("EnemyNum")<4){
															PlayerPrefs.SetInt("EnemyNum",4);
															GlobalParam.enemyPartyNum = 4 ;
															}
														break ;
														case 35:
														if(PlayerPrefs.GetInt("EnemyNum")<5){
															PlayerPrefs.SetInt("EnemyNum",5);
															GlobalParam.enemyPartyNum = 5 ;
															}
														break ;
														
													}//*Switch～*//
													
													PlayerPrefs.SetInt("ComlpetePar",0);
														
														GlobalParam.cost = 0 ;
												
															endMoveFlg = false;	
															moveTime =0 ;
															upCount = 0 ;
																// Clearing battleFlg stops Update before the objects
																// are destroyed below.
																battleFlg = false ;
																bool storyMissonCheck = false;
																
																DellGameObj();
																// Heals BuyUnitCount+1 rows to full; with
																// BuyUnitCount 2, rows 0, 1 and 2 get CURRENT_HP set
																// to MAX_HP.
																for(int i=0; i <PlayerPrefs.GetInt("BuyUnitCount")+1; i++){
												
																			GlobalParam.BattleData[i,(int)BattleDataGlobalParam.Param.CURRENT_HP] =GlobalParam.BattleData[i,(int)BattleDataGlobalParam.Param.MAX_HP];
												
																}
													
													if(GlobalParam.SPDansionFlg){
															
														
															for(int i=0;i< EventData.eventCntorrolData.GetLength(0); i++){
																
																// In the special dungeon an event fires when the sum
																// of both cleared IDs equals column 5 of an event
																// row whose index is past CurrentEvent. The loop
																// does not stop at a match, so storyMissonID ends up
																// at the last matching row.
																if(PlayerPrefs.GetInt("ClearSPDungeonID")+PlayerPrefs.GetInt("ClearMissionID")== EventData.eventCntorrolData[i,5] && PlayerPrefs.GetInt("CurrentEvent") <i){
																		
																			GlobalParam.storyMissonID = i ;
																			storyMissonCheck = true ;
												
																			//フードイン//フードアウトした後、シーン移動
																			float tempFloat = gameControoler.blackSeet.GetComponent<TweenAlpha>().from ;
																			// Swapping from and to reverses the shared fade
																			// tween, and replaying it from the start fades the
																			// opposite way before SeanChange loads the event
																			// scene 0.5 s later.
																			gameControoler.blackSeet.GetComponent<TweenAlpha>().from = gameControoler.blackSeet.GetComponent<TweenAlpha>().to ;
																			gameControoler.blackSeet.GetComponent<TweenAlpha>().to = tempFloat ;
															
																			gameControoler.blackSeet.GetComponent<TweenAlpha>().ResetToBeginning();
																			gameControoler.blackSeet.GetComponent<TweenAlpha>().PlayForward();
																	
																			
													
																			Invoke("SeanChange",0.5f);
																}
														}
															
															
													}else{
												
															for(int i=0;i< EventData.eventCntorrolData.GetLength(0); i++){
																//*** イベントリストの確認 ***//
																
																
																if(PlayerPrefs.GetInt("ClearMissionID") == EventData.eventCntorrolData[i,5] && PlayerPrefs.GetInt("CurrentEvent") <i){
																		
																			GlobalParam.storyMissonID = i ;
																			storyMissonCheck = true ;
												
																			//フードイン//フードアウトした後、シーン移動
																			float tempFloat = gameControoler.blackSeet.GetComponent<TweenAlpha>().from ;
																			gameControoler.blackSeet.GetComponent<TweenAlpha>().from = gameControoler.blackSeet.GetComponent<TweenAlpha>().to ;
																			gameControoler.blackSeet.GetComponent<TweenAlpha>().to = tempFloat ;
															
																			gameControoler.blackSeet.GetComponent<TweenAlpha>().ResetToBeginning();
																			gameControoler.blackSeet.GetComponent<TweenAlpha>().PlayForward();
																	
																			
													
																			Invoke("SeanChange",0.5f);
																}
														}
													
													}
													
													
															// When no event matched, the master step machine is
															// asked to add a floor and restart instead of
															// changing scene.
															if(!storyMissonCheck){
																
																	GlobalParam.restartFlg = true ;		
																	GlobalParam.nextMasterStep = GlobalParam.STEP.FLOORADD ;
														
															}
													
													}
												
										}
										
										
									break ;
									
											
						}//*break～*//
					
					
						
				}else{
					
			//***Pharetheイベント内****//

						//*** シーン開始 ***//
					 	switch (GlobalParam.nextStep){
						
						// Entry of the standby step shows the intro text: 1 for a normal-mode boss
						// on a multiple of 50, 3 for other bosses, 0 otherwise. It also arms the
						// slide-in and spawns the enemies through event 0.
						case GlobalParam.STEP.BATTLESTANDY:
									
									
									if(GlobalParam.bossFlg){
										if(GlobalParam.floorCount%50 == 0 && !GlobalParam.SPDansionFlg){
											battleView.GameTextShow(1);
										}else{
											battleView.GameTextShow(3);
										}
									}else{
										battleView.GameTextShow(0);
									}	
						
									endMoveFlg = true ;
									GlobalParam.eventID = 0 ;
									CallEvent();
									
									break ;
									
									
						case GlobalParam.STEP.BATTLE:
						
									break ;
						
									//** シーン終了 **//
						case GlobalParam.STEP.BATTLEEND:
											
											
											// Entry of the end step tells the units to hide their
											// finish objects, and each enemy is also sent
											// enemyChange first.
											for(int i=0 ;i< GlobalParam.playerPartyNum ;i++){
												
													if(playerObj[i].activeSelf){
															playerObj[i].SendMessage("HideFinishObj");
													}
											}
											
											
											for(int i=0 ;i< GlobalParam.enemyPartyNum ;i++){
												
												if(enemyObj[i].activeSelf){
														
														
														//***敵のパーティチェンジ****//
														enemyObj[i].SendMessage("enemyChange");
														
														enemyObj[i].SendMessage("HideFinishObj");
													}
											}
									
											// End text mirrors the intro choice: 2 for a
											// normal-mode boss on a multiple of 50, 4 for other
											// bosses, 5 for regular floors.
											if(GlobalParam.bossFlg){
												
												if(GlobalParam.floorCount%50 == 0 && !GlobalParam.SPDansionFlg){
														
														battleView.GameTextShow(2);
													}else{
															battleView.GameTextShow(4);
													}
										
											}else{
												battleView.GameTextShow(5);
									
											}
							
									Invoke("CallEndMoveFlg",2.5f);
									
									break ;
									
									}					
						
						// Promotion happens after the entry work, so the next frame runs the
						// per-frame branch for the new step.
						GlobalParam.nowStep = GlobalParam.nextStep ;
						GlobalParam.nextStep = GlobalParam.STEP.NONE ;
					
						}
		
			}else{//*停止中*//
				
				
				
			}
			
		
		
		}//*Update～*//
	
		

				/// <summary>
				/// Destroys party and enemy objects up to the current party counts; Unity removes
				/// them at the end of the frame.
				/// </summary>
				void DellGameObj(){
					
					for(int i=0;i<GlobalParam.playerPartyNum;i++){
						
							Destroy(playerObj[i]);
							
					}
					for(int i=0;i<GlobalParam.enemyPartyNum;i++){
						
							Destroy(enemyObj[i]);
							
					}
						
					
				}
				
				int upCount ;
				/// <summary>
				/// Slides living players left by 0.3 × upCount × deltaTime per frame. Since upCount
				/// rises each frame, they speed up as they leave.
				/// </summary>
				void DansionClearMove(){
				//*** ダンジョンが終了した時 ***//
					
					
					for(int i=0;i<GlobalParam.playerPartyNum;i++){
						
							if(GlobalParam.BattleData[i,(int)BattleDataGlobalParam.Param.CURRENT_HP]>0){
					
									float moveStep = (0.3f*upCount*Time.deltaTime);
							
									playerObj[i].transform.position = new Vector3(playerObj[i].transform.position.x-moveStep,playerObj[i].transform.position.y,playerObj[i].transform.position.z) ;
	
						
							}
							
					}
					


		
				}
				
				///*** ダンジョン開始時の移動 ***//
					
	    float shakeTime ;
				bool eventFlg ;
				/// <summary>
				/// Slides living units toward their recorded rest x and snaps them there once they
				/// reach or pass it. The step is 0.05 − 0.06 × upCount × deltaTime with a floor of
				/// 0.007. At 60 fps it is about 0.04 when upCount is 10 and hits the floor near
				/// upCount 43.
				/// </summary>
				void DansionStartMove(){
			
						
					for(int i=0;i<GlobalParam.playerPartyNum;i++){
						
							if(GlobalParam.BattleData[i,(int)BattleDataGlobalParam.Param.CURRENT_HP]>0){
								
											float moveStep = (0.05f-0.06f*upCount*Time.deltaTime) ;
									if(moveStep <0.007f){
										moveStep = 0.007f ;
									}
									// Players start to the right of rest, so they move left while
									// their x is greater than the rest x.
									if(playerDefaltXPos[i]-playerObj[i].transform.position.x<0){
							
												playerObj[i].transform.position = new Vector3(playerObj[i].transform.position.x-moveStep,playerObj[i].transform.position.y,playerObj[i].transform.position.z) ;
											
									}else{
										
												playerObj[i].transform.position = new Vector3(playerDefaltXPos[i],playerObj[i].transform.position.y,playerObj[i].transform.position.z) ;
							
									}
						
						
							}
							
					}
					

					for(int i=0;i<GlobalParam.enemyPartyNum;i++){
						
							// Enemy HP rows sit after the player rows in BattleData, hence the
							// playerPartyNum offset.
							if(GlobalParam.BattleData[(i+GlobalParam.playerPartyNum),(int)BattleDataGlobalParam.Param.CURRENT_HP]>0){
					
									float moveStep = (0.05f-0.06f*upCount*Time.deltaTime) ;
									if(moveStep <0.007f){
										moveStep = 0.007f ;
									}
									// Enemies start to the left of rest, so they move right while
									// their x is less than the rest x.
									if(enemyDefaltXPos[i]-enemyObj[i].transform.position.x>0){
							
											enemyObj[i].transform.position = new Vector3(enemyObj[i].transform.position.x+moveStep,enemyObj[i].transform.position.y,enemyObj[i].transform.position.z) ;
										
												
									}else{
										
											enemyObj[i].transform.position = new Vector3(enemyDefaltXPos[i],enemyObj[i].transform.position.y,enemyObj[i].transform.position.z) ;
							
							
									}
						
						
							}
							
					}
							
		}
		
		
		/// <summary>
		/// Only event ID 0 does anything: it activates enemies up to enemyPartyNum and sends each
		/// InstancesPrite to build its sprite.
		/// </summary>
		void CallEvent(){
			
												
						
					switch(GlobalParam.eventID){
							
							 case 0 :
							

								for(int i=0;i<enemyObj.Length;i++){
								
									if(i<GlobalParam.enemyPartyNum){
									
									
										enemyObj[i].SetActive(true); 
										
										
										enemyObj[i].SendMessage("InstancesPrite");
							
									}
					
						
								}
					
					
							
							break ;
							
							
							
					}
			
		}
		
			
				/// <summary>
				/// Brings a party slot into play mid-floor. It registers the unit with the tagged
				/// GameControoler, then shows and initialises it at its recorded rest x, so
				/// objDefaltPos must already hold that slot.
				/// </summary>
				public void AddMenber(int indexID){
	
				GameObject.FindGameObjectWithTag("GameControoler").GetComponent<GameControoler>().AddActiveUnitStatsu(indexID);
	
				playerObj[indexID].SetActive(true); 
				
				playerDefaltXPos[indexID] = GlobalParam.objDefaltPos[indexID].x ;
				
				playerObj[indexID].SendMessage("InstancesPrite");
				
				
				playerObj[indexID].transform.position = new Vector3(playerObj[indexID].transform.position.x,playerObj[indexID].transform.position.y,playerObj[indexID].transform.position.z) ;
				

			}
				
			/// <summary>
			/// Invoked 2.5 s after the end step's entry so the exit slide waits for the end text.
			/// </summary>
			void CallEndMoveFlg(){
				
					
						endMoveFlg = true ;
				
				
			}
			
			
			
		/// <summary>
		/// Sends the attack only during the battle step and only while the battle view is not
		/// blocked, and always to playerObj[0].
		/// </summary>
		public void AttackButton(){
		
			if(GlobalParam.nowStep == GlobalParam.STEP.BATTLE && !GlobalParam.BattleViewNotActveFlg){
		
					playerObj[0].SendMessage("AttackClick");
			
					// Tutorial counting runs only while the flag is 1. The check happens before
					// the count goes up, so the window appears on the first click after five
					// counted attacks. Setting the flag to 2 keeps the window from showing again.
					if(PlayerPrefs.GetInt("TrainingTyutorealFlg0")==1){
							
							if(tyutorealAttackCount ==5){
							
									tyutorealHand.SetActive(false);
									gameControoler.tyutorealWindow.SetActive(true);
											
									gameControoler.tyutorealWindow.GetComponent<TyutorealWindow>().ShowTyutoreal(1);
									GlobalParam.BattleViewNotActveFlg = true ;
							
											
									PlayerPrefs.SetInt("TrainingTyutorealFlg0",2);
							}
							
							
							// Counts a click only when TargetChoice returns a target, that is,
							// anything other than -1.
							int target = BattleFanction.TargetChoice(false);
						
							if (target!=-1){
								
								tyutorealAttackCount++;
							}
					
							
					}
			}
			
		}
		
		int tyutorealAttackCount ;
		
		/// <summary>
		/// Saves the chosen story event as NextEventID, flushes PlayerPrefs to disk, then loads the
		/// Event scene.
		/// </summary>
		void SeanChange(){
			
			PlayerPrefs.SetInt("NextEventID" ,GlobalParam.storyMissonID);
			PlayerPrefs.Save();
			Application.LoadLevel("Event");
		}
		
		
		
		
		
}
