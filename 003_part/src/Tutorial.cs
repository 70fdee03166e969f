/*
 * Shows and hides on-screen tutorial advice through handlers such as Floor_Activated, EnemyDied
 * and Puzzle_Successed, and for the Button type by polling a button. Activation fades advice in
 * and records in PlayerPrefs that this tutorial was used; deactivation fades advice, numbers and
 * circles out. While active, a Distance tutorial hides once the ball nears a target. A Puzzle
 * tutorial raycasts under the ball each frame, fading out the number of the platform it is over
 * and back in when it leaves. A disabled tutorial hides everything at once and never activates.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour 
{
	public enum eTutorialTypes
	{
		Distance,	// Disparait a une certaine distance
		Puzzle,		// Apparait en fonction du contenu du puzzle
		Enemy,		// Apparait quand l'enemi est tué
		Button		// Apparait quand un bouton est cliqué
	};
	
	[SerializeField] protected eTutorialTypes me_TutorialType 	= eTutorialTypes.Distance;// Type du tuto
	[SerializeField] protected GameObject 	  mo_DeactivationTarget 	= null;			// Cible de l'eloignement pour l'activation du tuto
	[SerializeField] protected float 		  mf_DeactivationDistance 	= 1.0f;			// Distance minimum a la cible avant la desactivation du tuto
	[SerializeField] protected GameObject[] 	  mao_TutorialAdvices 		 = null;		// Conseils d'ecran a montrer suivant le tutorial selectionne
	[SerializeField] protected GameObject[]   mao_PuzzleTurotialNumbers  = null;
	[SerializeField] protected GameObject[]   mao_PuzzlePlatforms        = null;
	[SerializeField] protected GameObject[]	  mao_PuzzleTutorialCircles	 = null;		// Les cercles de numeration
	[SerializeField] protected bool			  mb_TutorialDisabled	     = false;
	public BaseButton						  mo_ActivationWithButton	= null;
	[SerializeField] protected GameObject[]	  mao_ObjectsToActivateWithButton = null;
	
	private bool			mb_IsTutorialActive = false;
	private bool			mb_TutorialJustAppeared = false;
	private GameObject		mo_Ball				= null;	
	private bool[]			mab_PuzzlePlatformActive;
	private bool[]			mab_PuzzlePlatformPrevActive;
	
	/// <summary>
	/// Used as the Raycast layer mask; 4096 is bit 12, so only colliders on layer 12 are hit.
	/// </summary>
	private static int s_iPuzzleLayer = 4096;
	
	// Use this for initialization
	private void Start ()
	{
		mo_Ball = GameObject.Find("BouncingBall");
		
		// Both flag arrays are sized from the numbers array but indexed by platform, and the hide
		// methods index numbers by circle. The numbers array must therefore be at least as long as
		// both the platform and circle arrays.
		mab_PuzzlePlatformActive = new bool[mao_PuzzleTurotialNumbers.Length];
		
		mab_PuzzlePlatformPrevActive = new bool[mao_PuzzleTurotialNumbers.Length];
		
		for(int i=0;i<mab_PuzzlePlatformActive.Length;++i)
		{
			mab_PuzzlePlatformActive[i] = false;
			mab_PuzzlePlatformPrevActive[i] = false;
		}

		mb_TutorialJustAppeared = false;
		
		// Lancer un fade ou pas en fonction de l'etat des tutos
		if(mb_TutorialDisabled)
		{
			Tutorial_HideNow();
			
			if(me_TutorialType == eTutorialTypes.Button)
			{
				ActiveObjectWithButton(false);
			}
		}
	}
	
	private void ActiveObjectWithButton(bool active=true)
	{
		foreach(GameObject go in mao_ObjectsToActivateWithButton)
		{
			go.SetActive(active);
		}
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if(mb_TutorialJustAppeared)
			return;
		
		if(!mb_IsTutorialActive)
		{
			// An inactive Button tutorial that is not disabled keeps polling its button until the
			// tutorial activates.
			if(me_TutorialType == eTutorialTypes.Button && !mb_TutorialDisabled)
			{
				Tutorial_CheckButtonActivation();	
			}
			
			return;
		}
		else if(mb_TutorialDisabled)
		{
			return;
		}
		
		if( me_TutorialType == eTutorialTypes.Distance )
		{
			Tutorial_CheckDeactivationDistance();
		}
		else if(me_TutorialType == eTutorialTypes.Puzzle)
		{
			Tutorial_CheckPuzzleNumbrsDeactivation();
			
			Tutorial_ComputePuzzleNumbersState();
		}
		else if(me_TutorialType == eTutorialTypes.Enemy)
		{
			// Nothing to do
		}
	}
	
	private void Tutorial_CheckButtonActivation()
	{
		if(mo_ActivationWithButton != null)
		{
			// Fires when the button object is active in the hierarchy while its IsActive is false.
			// Tutorial_Activate then sets the active flag, so Update stops polling.
			if(mo_ActivationWithButton.gameObject.activeInHierarchy && !mo_ActivationWithButton.IsActive)
			{
				Tutorial_Activate();
				ActiveObjectWithButton();
			}
		}
		else
		{
			Debug.Log("Choose type tutorial button but no button is triggered!!!");
		}
	}
	
	
	private void EnemyDied()
	{
		Tutorial_Deactivate();
	}
	
	private void Floor_Activated()
	{
		if(!mb_TutorialDisabled)
		{
			Tutorial_Activate();
			
		}
		else
		{
			Tutorial_HideNow();
		}
	}
	
	private void Tutorial_Activate()
	{
		mb_IsTutorialActive = true;
		Tutorial_ShowAdvices();
		// The key joins level, parent and object names with no separator, so the object must have
		// a parent; PlayerPrefs.Save writes it out at once.
		PlayerPrefs.SetInt("UsedTutorial_"+Application.loadedLevelName
														  +transform.parent.gameObject.name
														  +gameObject.name,1);
		PlayerPrefs.Save();
	}
	
	private void Floor_DeactivationStarted()
	{
		Tutorial_Deactivate();
	}
	
	private void Puzzle_Successed()
	{
		Tutorial_Deactivate();
	}

	private void PuzzlePlatform_FirstSequenceExecuted()
	{
		if(!mb_TutorialDisabled)
		{
			for(int i=0;i<mao_PuzzleTutorialCircles.Length;++i)
			{
				//Chiffres
				mao_PuzzleTurotialNumbers[i].SendMessage("Fade_FadeIn");
			
				// Cercles
				mao_PuzzleTutorialCircles[i].SendMessage("Fade_FadeIn");
			}
		}
	}
	
	private void Tutorial_Deactivate()
	{
		// The guard makes repeated deactivation calls do nothing after the first.
		if(mb_IsTutorialActive)
		{
			mb_IsTutorialActive = false;
			Tutorial_HideAdvices();
		}
	}
	
	private void Tutorial_CheckPuzzleNumbrsDeactivation()
	{
		RaycastHit hit;
		
		for(int i=0;i<mao_PuzzlePlatforms.Length;++i)
		{
			mab_PuzzlePlatformActive[i] = false;
		}
		
		// Casts 100 units straight down from the ball, so at most the one platform hit is marked
		// and all others stay false.
		if(Physics.Raycast (mo_Ball.transform.position, -Vector3.up, out hit, 100.0f, s_iPuzzleLayer))
		{
			for(int i=0;i<mao_PuzzlePlatforms.Length;++i)
			{
				if(hit.collider.gameObject == mao_PuzzlePlatforms[i])
				{
					mab_PuzzlePlatformActive[i] = true;
				}
			}
		}
	}
	
	private void Tutorial_ComputePuzzleNumbersState()
	{
		for(int i=0;i<mao_PuzzlePlatforms.Length;++i)
		{
			// Fades only on a change: landing on platform 2 fades number 2 out once, and leaving
			// it fades it back in.
			if(mab_PuzzlePlatformActive[i] != mab_PuzzlePlatformPrevActive[i])
			{
				if(mab_PuzzlePlatformActive[i])
				{
					mao_PuzzleTurotialNumbers[i].SendMessage("Fade_FadeOut");
				}
				else
				{
					mao_PuzzleTurotialNumbers[i].SendMessage("Fade_FadeIn");
				}
			}
			
			mab_PuzzlePlatformPrevActive[i] = mab_PuzzlePlatformActive[i];
		}
	}
	
	private void Tutorial_CheckDeactivationDistance()
	{
		if(mo_DeactivationTarget == null)
			return;
		
		// Distance is measured in the XZ plane, so height is ignored. A ball 0.5 units across from
		// the target, with the default 1.0, hides the advice.
		Vector2 vBallXZ 	= Vector2.zero;
		Vector2 vTargetXZ 	= Vector2.zero;
			
		vBallXZ.x 	= mo_Ball.transform.position.x;
		vBallXZ.y 	= mo_Ball.transform.position.z;
		
		vTargetXZ.x = mo_DeactivationTarget.transform.position.x;
		vTargetXZ.y = mo_DeactivationTarget.transform.position.z;
		
		float fDistFromBallToTarget = Vector2.Distance(vBallXZ, vTargetXZ);
		
		if(fDistFromBallToTarget < mf_DeactivationDistance)
		{
			mb_IsTutorialActive = false;
			Tutorial_HideAdvices();
		}
	}
	
	private void Tutorial_ShowAdvices()
	{
		foreach(GameObject oAdvice in mao_TutorialAdvices)
		{
			oAdvice.SendMessage("Fade_FadeIn", SendMessageOptions.DontRequireReceiver);
			oAdvice.SetActive(true);
		}
	}
	
	private void Tutorial_HideAdvices()
	{
		foreach(GameObject oAdvice in mao_TutorialAdvices)
		{
			// DontRequireReceiver lets advice objects without a fade handler pass silently; the
			// number and circle messages below use the default and require one.
			oAdvice.SendMessage("Fade_FadeOut", SendMessageOptions.DontRequireReceiver);
		}
		
		for(int i=0;i<mao_PuzzleTutorialCircles.Length;++i)
		{
			//Chiffres
			mao_PuzzleTurotialNumbers[i].SendMessage("Fade_FadeOut");
			
			// Cercles
			mao_PuzzleTutorialCircles[i].SendMessage("Fade_FadeOut");
		}
	}
	
	
	private void Tutorial_HideNow()
	{
		foreach(GameObject oAdvice in mao_TutorialAdvices)
		{
			oAdvice.SendMessage("Fade_HideNow", SendMessageOptions.DontRequireReceiver);
			// Deactivating the advice objects here is undone by Tutorial_ShowAdvices, which
			// reactivates them.
			oAdvice.SetActive(false);
		}
		
		for(int i=0;i<mao_PuzzleTutorialCircles.Length;++i)
		{
			//Chiffres
			mao_PuzzleTurotialNumbers[i].SendMessage("Fade_HideNow");
			
			// Cercles
			mao_PuzzleTutorialCircles[i].SendMessage("Fade_HideNow");
		}
	}
}
