/*
 * Keeps four settings in PlayerPrefs keys SoundEffect, SoundBg, SoundFight and IslandRotate as 1
 * or 0. Init loads them into the OpenCloseItem switches; each Change handler reads the switch's
 * new state, writes the key and applies side effects to music or the island camera. Every read
 * defaults to 1.
 */
using UnityEngine;

public class SoundOptionPanel : MonoBehaviour
{
	public OpenCloseItem soundEffect;
	public OpenCloseItem soundBg;
	public OpenCloseItem soundFight;
	public OpenCloseItem CameraRotate;


	public void Init()
	{
		// A missing key reads as 1, so every switch starts open until changed.
		soundEffect.IsOpen = PlayerPrefs.GetInt("SoundEffect",1) == 1;
		soundBg.IsOpen = PlayerPrefs.GetInt("SoundBg",1) == 1;
		soundFight.IsOpen = PlayerPrefs.GetInt("SoundFight",1) == 1;
		CameraRotate.IsOpen = PlayerPrefs.GetInt("IslandRotate",1) == 1;
		soundEffect.Refresh();
		soundBg.Refresh();
		soundFight.Refresh();
		CameraRotate.Refresh();
	}

	public void ChangeSoundEffect()
	{
		if(soundEffect.IsOpen)
		{
			PlayerPrefs.SetInt("SoundEffect",1);
		}
		else
		{
			PlayerPrefs.SetInt("SoundEffect",0);
		}
		soundEffect.Refresh();
	}

	public void ChangeSoundBg()
	{
		if(soundBg.IsOpen)
		{
			// Music restarts only when the stored value was 0, so repeat calls while already on
			// change nothing.
			if(PlayerPrefs.GetInt("SoundBg",1) == 0 )
			{
				PlayerPrefs.SetInt("SoundBg",1);
				// In a FightPanel the fight track plays, otherwise the main track; the
				// Android_CyreVo channel gets its Korean tracks instead.
				if(PanelManager.GetInstance().GetCurrentPanel() is FightPanel)
				{
					if(PlayerPrefs.GetInt("SoundBg",1) == 1)
					{
						if(AccountControl.Channel != ChannelType.Android_CyreVo)
						{
							MusicManager.instance.PlayMusic(AudioConfig.BG_Fight);
						}
						else if(AccountControl.Channel != ChannelType.WP_Mivolor)
						{
							MusicManager.instance.PlayMusic(AudioConfig.BG_Korea_PVE);
						}
					}
				}
				else
				{
					if(AccountControl.Channel != ChannelType.Android_CyreVo)
					{
						MusicManager.instance.PlayMusic(AudioConfig.BG_Main);
					}
					else
					{
						MusicManager.instance.PlayMusic(AudioConfig.BG_Korea_Main);
					}
				}
			}
		}
		else
		{
			PlayerPrefs.SetInt("SoundBg",0);
			// Turning music off stops the current BGM plus the channel's first or Korean main
			// track.
			MusicManager.instance.Stop(MusicManager.instance.curBGM);

			if (AccountControl.Channel != ChannelType.Android_CyreVo)
			{
				MusicManager.instance.Stop (AudioConfig.BG_Frist);
			}
			else
			{
				MusicManager.instance.Stop (AudioConfig.BG_Korea_Main);
			}
		}
		soundBg.Refresh();
	}

	public void ChangeSoundFight()
	{
		if(soundFight.IsOpen)
		{
			if(PlayerPrefs.GetInt("SoundFight",1) == 0)
			{
				PlayerPrefs.SetInt("SoundFight",1);
				if(PlayerPrefs.GetInt("SoundBg",1) == 1)
				{
					if(PanelManager.GetInstance().GetCurrentPanel() is FightPanel)
					{
					}
				}
			}
		}
		else
		{
			// Battle music is stopped only when the stored value goes from 1 to 0.
			if(PlayerPrefs.GetInt("SoundFight",1) == 1)
			{
				PlayerPrefs.SetInt("SoundFight",0);
				MusicManager.instance.StopAllBattleBGmusic();
			}
		}
		soundFight.Refresh();
	}

	public void ChangeCameraRotate()
	{
		if(CameraRotate.IsOpen)
		{
			if(PlayerPrefs.GetInt("IslandRotate",1) == 0)
			{
				PlayerPrefs.SetInt("IslandRotate",1);
				// BuildingCamera.CanRotate changes only when the stored value actually changes.
				BuildingCamera.CanRotate = true;
			}
		}
		else
		{
			if(PlayerPrefs.GetInt("IslandRotate",1) == 1)
			{
				PlayerPrefs.SetInt("IslandRotate",0);
				BuildingCamera.CanRotate = false;
			}
		}
	}
}
