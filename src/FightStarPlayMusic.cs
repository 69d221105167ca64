/*
 * Plays the battle-start sound and, 0.2 seconds later, starts a random background track chosen by
 * battle mode: the listed player-versus-player modes get the PVP pool and every other mode gets
 * the PVE pool.
 */
using UnityEngine;

public class FightStarPlayMusic : MonoBehaviour
{
    public void PlayMusic()
    {
        MusicManager.instance.PlayMusic(AudioConfig.battleBegin);
        // Invoke calls the method by name, so renaming PlayBGM would stop the delayed start.
        Invoke("PlayBGM", 0.2f);
    }

    public void PlayBGM()
    {
        if (battleController.battleMode == BattleMode.ArenaFight ||
            battleController.battleMode == BattleMode.MilitaryRank ||
            battleController.battleMode == BattleMode.ChampionGame ||
            battleController.battleMode == BattleMode.CrossServerWar ||
            battleController.battleMode == BattleMode.GuildWar ||
            battleController.battleMode == BattleMode.CrossNationUnionWar_Attack ||
            battleController.battleMode == BattleMode.CrossNationUnionWar_Capture ||
            battleController.battleMode == BattleMode.CrossNationUnionWar_Plunder)
        {
            MusicManager.instance.RandomPlayPVP();
        }
        else
        {
            MusicManager.instance.RandomPlayPVE();
        }
    }

    private BattleController battleController
    {
        get { return (GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE)) as BattleController; }
    }

}
