/*
 * Runs a step-by-step guide over LeadDatas, indexed by Step. LeadDataSet hides every step's
 * objects and settles what happens past the last step according to wrapMode. For the current step
 * it can spawn a lock background under the canvas, refresh targetFind, and give mirrorButtonSet or
 * NoneSet to Underworld.SetEasyTimer. mirrorButtonSet places a copy button over the step's target.
 * Update watches that copy's Pressed, forwards the press to the real button or toggle, and
 * schedules NextLead, which advances Step and calls LeadDataSet again. Awake must load the prefabs
 * and the canvas before any step is set up.
 */
using UnityEngine;
using UnityEngine.Events;


[System.Serializable]
public class UI_Lead : MonoBehaviour
{
		[HideInInspector]
		public 	GameLead gameLead;
		/// <summary>
		/// Index of the current step. It may briefly equal LeadDatas.Length, and LeadDataSet
		/// resolves that case.
		/// </summary>
		public int Step;
		public WrapMode wrapMode;
		public leadData[] LeadDatas;
		/// <summary>
		/// Invoked every time the guide runs past its last step, in every wrap mode handled below.
		/// </summary>
		public UnityEvent Over = new UnityEvent();


		private GameObject TempLeadButton;
		private GameObject TempBackground;
		private	Transform UI_Root;

		/// <summary>
		/// Deactivates the objects of every step, skipping null entries. It runs on enable and
		/// before each step, so only the current step's objects get switched back on later.
		/// </summary>
		public virtual void  LeadDataStart (){
				for (int i=0; i<LeadDatas.Length; i++){
						for (int x=0; x<LeadDatas[i].objs.Length; x++){
								if(LeadDatas[i].objs[x])
										LeadDatas[i].objs[x].SetActive(false);
						}
				}
		}
		
		public virtual void  LeadDataSet (){

				// An inactive guide sets nothing up and leaves Step as it is.
				if(!gameObject.activeSelf) return;
				LeadDataStart ();
				// Default ends on the last step and also calls gameLead.Next. ClampForever and
				// Once stop the same way, without advancing.
				if (wrapMode == WrapMode.Default && Step >=LeadDatas.Length){
						Step=LeadDatas.Length-1;
						
						Debug.Log("引导结束，进入下一级");
						
						Over.Invoke();
						gameLead.Next();
						
						return;
				}
				
				if (wrapMode == WrapMode.ClampForever && Step >=LeadDatas.Length){
						Step=LeadDatas.Length-1;
						
						Debug.Log("引导结束，请手动进入下一级");
						
						Over.Invoke();
						return;
				}
				
				if (wrapMode == WrapMode.Once && Step >=LeadDatas.Length){
						Step=LeadDatas.Length-1;
						
						Debug.Log("引导结束，请手动进入下一级");
						
						Over.Invoke();
						return;
				}
				
				// Loop and PingPong do not return; Step resets to 0 and step 0 is set up below.
				// Example: with 3 steps and Step 3, step 0 starts again.
				if (wrapMode == WrapMode.Loop && Step >=LeadDatas.Length){
						Step=0;
						Debug.Log("引导结束，从头开始");
						Over.Invoke();
				}
				
				if (wrapMode == WrapMode.PingPong && Step >=LeadDatas.Length){
						Step=0;
						Debug.Log("引导结束，从头开始");
						Over.Invoke();
				}
				
				// The Step < Length guards keep an empty LeadDatas from being indexed after a
				// reset to 0.
				if (Step < LeadDatas.Length && LeadDatas[Step].lockBackground){
						LeadDatas[Step].backgroundObj =(GameObject) Instantiate( TempBackground );
						LeadDatas[Step].backgroundObj.transform.SetParent(UI_Root);
						Underworld.RectTransformReset (LeadDatas[Step].backgroundObj.transform);
						LeadDatas[Step].backgroundObj.name ="GameLead_Background_"+ LeadDatas[Step].name;
				}

				// Refresh picks up the real button or toggle this step points at, so the mirror
				// copy and Update can act on it.
				if (Step < LeadDatas.Length && LeadDatas[Step].targetFind ){
						LeadDatas[Step].targetFind.Refresh();
				
						if (LeadDatas[Step].targetFind.button)
								LeadDatas[Step].targetButton=LeadDatas[Step].targetFind.button;
						
						if (LeadDatas[Step].targetFind.toggle)
								LeadDatas[Step].targetToggle=LeadDatas[Step].targetFind.toggle;
				}
				
				// A step with createLeadButton gets the mirror button. A step with no lead button
				// and no target gets NoneSet. A step with a target but no lead button schedules
				// neither here.
				if (Step < LeadDatas.Length  &&  LeadDatas[Step].createLeadButton ){
						Underworld.SetEasyTimer(LeadDatas[Step].name,LeadDatas[Step].yieldTime,new UnityAction(this.mirrorButtonSet) );
				}
				if (Step < LeadDatas.Length  && !LeadDatas[Step].createLeadButton &&  !LeadDatas[Step].targetButton &&  !LeadDatas[Step].targetToggle) {
						Underworld.SetEasyTimer("Nones",LeadDatas[Step].yieldTime,new UnityAction(this.NoneSet) );
						
				}
		}
		public virtual void  mirrorButtonSet (){
				LeadDatas[Step].begin.Invoke ();
				
				if (LeadDatas[Step].createLeadButtonBackground){
						LeadDatas[Step].LeadButtonBackgroundObj =(GameObject) Instantiate( TempBackground );
						LeadDatas[Step].LeadButtonBackgroundObj.transform.SetParent(UI_Root);
						Underworld.RectTransformReset (LeadDatas[Step].LeadButtonBackgroundObj.transform);
						LeadDatas[Step].LeadButtonBackgroundObj.name ="GameLead_ButtonBackground_"+ LeadDatas[Step].name;
				}
				GameObject mirrorButtonObj=(GameObject) Instantiate( TempLeadButton );
				mirrorButtonObj.transform.SetParent(UI_Root);
				Underworld.TransformReset(mirrorButtonObj.transform);
				LeadDatas[Step].mirrorButton =(UI_Button) mirrorButtonObj.GetComponent(typeof(UI_Button)) ;
				mirrorButtonObj.name ="GameLead_Button_"+ LeadDatas[Step].name;
				
				for (int i=0; i<LeadDatas[Step].objs.Length; i++){
						if(LeadDatas[Step].objs[i])
								LeadDatas[Step].objs[i].SetActive(true);
				}

				// If both a button and a toggle are set, the toggle's position wins, and
				// mirrorPosObj below overrides both because it runs last.
				if (LeadDatas[Step].mirrorPos){
						if (LeadDatas[Step].targetButton)
								LeadDatas[Step].mirrorButton.transform.position=LeadDatas[Step].targetButton.transform.position;
						if (LeadDatas[Step].targetToggle)
								LeadDatas[Step].mirrorButton.transform.position=LeadDatas[Step].targetToggle.transform.position;						
				}
				
				if (LeadDatas[Step].mirrorPosObj)
						LeadDatas[Step].mirrorButton.transform.position=LeadDatas[Step].mirrorPosObj.position;
		}
		/// <summary>
		/// Path for steps with nothing to press: it shows the step's objects, then schedules
		/// NextLead after yieldTimeToNext, so the guide moves on by itself.
		/// </summary>
		public virtual void  NoneSet (){
				LeadDatas[Step].begin.Invoke ();
				for (int i=0; i<LeadDatas[Step].objs.Length; i++){
						if(LeadDatas[Step].objs[i])
								LeadDatas[Step].objs[i].SetActive(true);
				}
				
				Underworld.SetEasyTimer("NextLead",LeadDatas[Step].yieldTimeToNext,new UnityAction(this.NextLead) );
		}

		[ContextMenu("NextLead")]
		public virtual void  NextLead (){
				LeadDatas[Step].over.Invoke();
				if (LeadDatas[Step].backgroundObj)
						Destroy(LeadDatas[Step].backgroundObj);
				
				Step++;
				if (Step > LeadDatas.Length)
						Step=LeadDatas.Length;
				else
						LeadDataSet();
		}
		
		/// <summary>
		/// The first Canvas found becomes the parent for every spawned button and background. Both
		/// prefabs are loaded by name from Resources.
		/// </summary>
		public virtual void  Awake (){
				//UI_Root
				UI_Root =  ((Canvas) FindObjectOfType(typeof(Canvas))).transform;
				TempLeadButton=Resources.Load("GameLead_Button", typeof(GameObject)) as GameObject;
				
				TempBackground=Resources.Load("GameLead_LockBackGround", typeof(GameObject)) as GameObject;
		}
		/// <summary>
		/// Every step's mirror button is polled each frame. The press is forwarded before Pressed
		/// is cleared, and then the copy and its button background are destroyed; the lock
		/// background stays until NextLead.
		/// </summary>
		public virtual void  Update (){
				for (int i=0; i<LeadDatas.Length; i++){
						if (LeadDatas[i].mirrorButton && LeadDatas[i].mirrorButton.Pressed ){
								if (LeadDatas[i].targetButton)
										LeadDatas[i].targetButton.onClick.Invoke();
								
								if (LeadDatas[i].targetToggle)
										LeadDatas[i].targetToggle.isOn=!LeadDatas[i].targetToggle.isOn;
						}
						
						if (LeadDatas[i].mirrorButton && LeadDatas[i].mirrorButton.Pressed ){
								Underworld.SetEasyTimer("NextLead",LeadDatas[Step].yieldTimeToNext,new UnityAction(this.NextLead) );
								
								LeadDatas[i].mirrorButton.Pressed=false;
								
								Destroy(LeadDatas[i].mirrorButton.gameObject);
								
								if (LeadDatas[i].createLeadButtonBackground)
										Destroy(LeadDatas[i].LeadButtonBackgroundObj);
						}
				}
		}
		
		public virtual void  OnEnable (){
				LeadDataStart ();
		}
		
		/// <summary>
		/// Shows the current step's name below a 25-pixel gap and hides it once Step passes the
		/// end.
		/// </summary>
		public virtual void  OnGUI (){
				GUILayout.Space (25);
				if (LeadDatas.Length > 0 && Step <LeadDatas.Length)
						GUILayout.Box (LeadDatas[Step].name);
		}
}
