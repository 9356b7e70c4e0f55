/*
 * Sends player hit and death events to the HUD and to whichever game-mode manager is present.
 */
using UnityEngine;

public class PlayerMessageReceiver : MonoBehaviour 
{
	/// <summary>
	/// Each hit shows the HUD's hurt effect.
	/// </summary>
	private void HealthUpdate(float theHP)
	{
		InGameUIManager.instance.DrawHitEffect();
	}

	private void Death()
	{
		// Only the first manager found in this order is told of the death: level, then survivor,
		// then arena.
		if (null != LevelManager.instance) 
		{
			LevelManager.instance.ResultFail ();
		}else if(null != SurvivorManager.instance)
		{
			SurvivorManager.instance.SurvivorResult();
		}else if(null != ArenaBattleManager.instance)
		{
		    ArenaBattleManager.instance.ResultFail();
		}
	}
 
}
