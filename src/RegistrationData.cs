/*
 * Holds one sign-in entry's state, NoRegist until set, and its reward.
 */
using UnityEngine;

public class RegistrationData 
{
    public RegistrationState State = RegistrationState.NoRegist;

    public RewardData rewardData;
}
