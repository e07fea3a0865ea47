/*
 * Shows the results screen for a finished EX mission. It compares four tallies on the game manager
 * with their targets and counts one point for each target met. It records that score under the
 * selected difficulty and mission, lights that many stars and sets a two-slot reward. Input is
 * locked for three seconds after Start; pressing A then fades out and, two seconds later, loads
 * the transition scene with the hub set as the next room.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SilverFalls3DSFrontierFightersScore : MonoBehaviour 
{
	public AbstractionFadeTransitionManager fadeManager;
	
	public Image[] imageRankingStar;
	
	public Sprite completedStar;
	
	public Text textTargetEnemies;
	public Text textTargetSpecialKOs;
	public Text textTargetDamage;
	public Text textTargetMedallions;
	
	public Text textValueEnemies;
	public Text textValueSpecialKOs;
	public Text textValueDamage;
	public Text textValueMedallions;
	
	public Text textPercentEnemies;
	public Text textPercentSpecialKOs;
	public Text textPercentDamage;
	public Text textPercentMedallions;
	
	public Text textGainedEXP;
	public Text textGainedMoney;
	
	/// <summary>
	/// Blocks ProcessInput in Update; it is set at Start and again after A, so the exit runs only
	/// once.
	/// </summary>
	private bool inputLock;
	
	private AbstractionGameManager gameManager;
	
	public Color32 failureColor;
	
	private int totalScore;
	private ElrilioControlLayer controlLayer;
	
	
	// Use this for initialization
	void Start ()
	{
		// Update checks the lock before anything else, so ProcessInput cannot run before
		// controlLayer is cached below.
		ActivateInputLock(3.0f);
		
		gameManager = AbstractionGameManager.Instance;	
		controlLayer = gameManager.controlLayer;
		
		SetTextValues();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (inputLock)
		{
			return;
		}
	
		ProcessInput();	
	}
	
	public void ProcessInput()
	{
		if (controlLayer.buttonPressed.A)
		{
			// The lock is kept for good by cancelling any pending release, and the scene load
			// waits 2 seconds while the fade runs.
			gameManager.nextRoomToLoad = "frontierFightersHub";
			Invoke("ReturnToHub", 2f);
			CancelInvoke("ReleaseInputLock");
			fadeManager.TriggerFadeOut();		
			
			inputLock = true;
		}
	}
	
	/// <summary>
	/// Replaces any pending release, so only the newest delay applies.
	/// </summary>
	void ActivateInputLock(float inDelay)
	{
		inputLock = true;
		CancelInvoke("ReleaseInputLock");
		Invoke("ReleaseInputLock", inDelay);
	}
	
	void ReleaseInputLock()
	{
		inputLock = false;
	}
	
	void ReturnToHub()
	{
		SceneManager.LoadScene("loadNextScene");
	}
	
	/// <summary>
	/// The score runs from 0 to 4. KOs 30 of 25 pass, special KOs 2 of 5 fail and are tinted
	/// failureColor, damage 40 against 50 passes, and medallions 3 of 3 pass, for a total of 3.
	/// </summary>
	public void SetTextValues()
	{
		totalScore = 0;
		
		textTargetEnemies.text = gameManager.EXModeEnemyKOCountTarget.ToString();
		textTargetSpecialKOs.text = gameManager.EXModeKOsBySpecialAttackTarget.ToString();
		textTargetDamage.text = gameManager.EXModeDamageTakenTarget.ToString();
		textTargetMedallions.text = gameManager.EXModeMedallionsTarget.ToString();

		textValueEnemies.text = gameManager.EXModeEnemyKOCountCurrent.ToString();
		textValueSpecialKOs.text = gameManager.EXModeKOsBySpecialAttackCurrent.ToString();
		textValueDamage.text = gameManager.EXModeDamageTakenCurrent.ToString();
		textValueMedallions.text = gameManager.EXModeMedallionsCurrent.ToString();

		textGainedEXP.text = gameManager.EXModeGainedEXP.ToString();
		textGainedMoney.text = gameManager.EXModeGainedMoney.ToString();
		
		if (gameManager.EXModeEnemyKOCountCurrent >= gameManager.EXModeEnemyKOCountTarget)
		{
			totalScore ++;
		}
		else
		{
			textValueEnemies.color = failureColor;
		}
		
		if (gameManager.EXModeKOsBySpecialAttackCurrent >= gameManager.EXModeKOsBySpecialAttackTarget)
		{
			totalScore ++;
		}
		else
		{
			textValueSpecialKOs.color = failureColor;
		}
		
		if (gameManager.EXModeDamageTakenCurrent <= gameManager.EXModeDamageTakenTarget)//Note when current damage is equal or lower than target damage
		{
			totalScore ++;
		}
		else
		{
			textValueDamage.color = failureColor;
		}		
		
		if (gameManager.EXModeMedallionsCurrent >= gameManager.EXModeMedallionsTarget)
		{
			totalScore ++;
		}
		else
		{
			textValueMedallions.color = failureColor;
		}		
		
		//Save score to Platform Databank
		if (gameManager.EXSelectedDifficulty == 0)
		{
			// Difficulty 0 to 3 selects the Easy, Normal, Hard or Special array; any other value
			// stores no score.
			gameManager.EXEasyScore[gameManager.EXSelectedMissionID] = totalScore;
		}	

		if (gameManager.EXSelectedDifficulty == 1)
		{
			gameManager.EXNormalScore[gameManager.EXSelectedMissionID] = totalScore;
		}	

		if (gameManager.EXSelectedDifficulty == 2)
		{
			gameManager.EXHardScore[gameManager.EXSelectedMissionID] = totalScore;
		}

		if (gameManager.EXSelectedDifficulty == 3)
		{
			gameManager.EXSpecialScore[gameManager.EXSelectedMissionID] = totalScore;
		}
						
		//Apply score based no stars
		for (int i = 0; i < totalScore; i ++)
		{
			// Sets the first totalScore stars, so a full score needs at least four entries in
			// imageRankingStar.
			imageRankingStar[i].sprite = completedStar;
		}
		
		//Set reward based on difficulty (colour)
		gameManager.EXRewardDifficulty = gameManager.EXSelectedDifficulty;
		
		//Set Reward based on selected score
		if (totalScore == 0)
		{
			// Reward pairs by score: 0 gives 0,0; 1 gives 1,0; 2 gives 2,0; 3 gives 2,1; 4 gives
			// 2,2. The score of 3 from the example yields 2 and 1.
			gameManager.EXModeReward[0] = 0;
			gameManager.EXModeReward[1] = 0;		
		}
		else
		if (totalScore == 1)
		{
			gameManager.EXModeReward[0] = 1;
			gameManager.EXModeReward[1] = 0;		
		}	
		else
		if (totalScore == 2)
		{
			gameManager.EXModeReward[0] = 2;
			gameManager.EXModeReward[1] = 0;		
		}	
		else
		if (totalScore == 3)
		{
			gameManager.EXModeReward[0] = 2;
			gameManager.EXModeReward[1] = 1;		
		}	
		else
		if (totalScore == 4)
		{
			gameManager.EXModeReward[0] = 2;
			gameManager.EXModeReward[1] = 2;		
		}	
	}
}
