/*
 * Lazily created single instance that maps world events to AudioSystem.AudioPlayer.PlaySound
 * calls. Sounds with several variants pick one from a random roll. Location sounds are passed by
 * their eSoundsLoc1 member name as a string, while world sounds are passed as eSoundsWorld values.
 */
using UnityEngine;

public class SoundWrapperWorld
{
	/// <summary>
	/// Random.Range with int bounds excludes the upper bound, so every roll below runs from 0 to
	/// 99.
	/// </summary>
	private const int MAX_RANDOM_VALUE = 100;

	private static SoundWrapperWorld m_Instance;

	public static SoundWrapperWorld Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new SoundWrapperWorld();
			}

			return m_Instance;
		}
	}

	public void PlaySound_Environment()
	{
		int rand = Random.Range(0, MAX_RANDOM_VALUE);

		// Each threshold includes its upper edge. Variant 1 gets 0–20 (21 values), variants 2 to 4
		// get 20 values each, and variant 5 gets 81–99 (19 values).
		if (rand <= 20)
		{
			// The eSoundsLoc1 value is turned into its member name before being passed, unlike the
			// eSoundsWorld calls further down.
			AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsLoc1.TA_Loc1_Environment_01.ToString());
		}

		else if (rand <= 40)
		{
			AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsLoc1.TA_Loc1_Environment_02.ToString());
		}

		else if (rand <= 60)
		{
			AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsLoc1.TA_Loc1_Environment_03.ToString());
		}

		else if (rand <= 80)
		{
			AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsLoc1.TA_Loc1_Environment_04.ToString());
		}

		else
		{
			AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsLoc1.TA_Loc1_Environment_05.ToString());
		}
	}

	public void PlaySound_RewardDelayedAppear()
	{
		AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsWorld.TA_W_Chest_Appear);
	}

	public void PlaySound_RewardDelayedIdle()
	{
		AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsWorld.TA_W_Chest_Idle);
	}

	public void PlaySound_RewardDelayedOpen()
	{
		AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsWorld.TA_W_Chest_Open);
	}

	public void PlaySound_Swim()
	{
		int rand = Random.Range(0, MAX_RANDOM_VALUE);

		// A roll of 0–50 picks the first variant (51 of 100 values) and 51–99 the second. The horn
		// and building methods below use the same split.
		if (rand <= 50)
		{
			AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsWorld.TA_W_Swim_01);
		}

		else
		{
			AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsWorld.TA_W_Swim_02);
		}
	}

	public void PlaySound_BubbleClose()
	{
		AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsWorld.TA_W_Bubble_Close);
	}

	public void PlaySound_BubbleOpen()
	{
		AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsWorld.TA_W_Bubble_Open);
	}

	public void PlaySound_NewTask()
	{
		AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsWorld.TA_W_New_Task);
	}

	public void PlaySound_TritoMagic()
	{
		AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsWorld.TA_W_Trito_Magic);
	}

	public void PlaySound_TritoHorn()
	{
		int rand = Random.Range(0, MAX_RANDOM_VALUE);

		if (rand <= 50)
		{
			AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsWorld.TA_W_Trito_Horn_01);
		}
		else
		{
			AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsWorld.TA_W_Trito_Horn_02);
		}
	}

	public void PlaySound_TritoAttack()
	{
		AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsWorld.TA_W_Trito_Attack);
	}

	public void PlaySound_OctyAttack()
	{
		// Octy attack comes from the location sound set, so, like the environment sounds, it is
		// passed by name.
		AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsLoc1.TA_Loc1_Octy_Attack.ToString());
	}

	public void PlaySound_BuildingStone()
	{
		int rand = Random.Range(0, MAX_RANDOM_VALUE);

		if (rand <= 50)
		{
			AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsWorld.TA_W_Building_Stone_01);
		}
		else
		{
			AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsWorld.TA_W_Building_Stone_02);
		}
	}

	public void PlaySound_BuildingLeaves()
	{
		int rand = Random.Range(0, MAX_RANDOM_VALUE);

		if (rand <= 50)
		{
			AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsWorld.TA_W_Building_Leaves_01);
		}
		else
		{
			AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsWorld.TA_W_Building_Leaves_02);
		}
	}

	public void PlaySound_BuildingWood()
	{
		int rand = Random.Range(0, MAX_RANDOM_VALUE);

		if (rand <= 50)
		{
			AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsWorld.TA_W_Building_Wood_01);
		}
		else
		{
			AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsWorld.TA_W_Building_Wood_02);
		}
	}

	public void PlaySound_BuildingThings()
	{
		int rand = Random.Range(0, MAX_RANDOM_VALUE);

		if (rand <= 50)
		{
			AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsWorld.TA_W_Building_Things_01);
		}
		else
		{
			AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsWorld.TA_W_Building_Things_02);
		}
	}

	public void PlaySound_CreateSimpleFish()
	{
		AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsWorld.TA_W_Create_Simple_Fish);
	}

	public void PlaySound_Fireworks()
	{
		// Fireworks also come from the location set and are passed by name.
		AudioSystem.AudioPlayer.PlaySound(AudioSystem.eSoundsLoc1.TA_Loc1_Fireworks.ToString());
	}
}
