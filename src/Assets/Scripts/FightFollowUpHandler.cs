/*
 * Gives the enemy to fight next after a given enemy in a multi-stage encounter, or NONE when no
 * further fight follows. The method holds no state, so calling it again on each result walks one
 * chain of fights through to its end.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class FightFollowUpHandler : MonoBehaviour
{
    /// <summary>
    /// The id arrives as an anti-cheat ObscuredInt and is read back as a plain int before it is
    /// matched against EnemyEnum.
    /// </summary>
    public static EnemyEnum GetFollowUpFight(ObscuredInt enemyEnum)
    {
        // Each case names one link of a chain, and an enemy that ends a chain has no case of its
        // own. For example SPIRIT_4SEALS_1 gives _2, then _3, then _4, and _4 falls to the default
        // and returns NONE.
        switch ((EnemyEnum)(int)enemyEnum)
        {
            case EnemyEnum.SPIRIT_4SEALS_1:
                return EnemyEnum.SPIRIT_4SEALS_2;
            case EnemyEnum.SPIRIT_4SEALS_2:
                return EnemyEnum.SPIRIT_4SEALS_3;
            case EnemyEnum.SPIRIT_4SEALS_3:
                return EnemyEnum.SPIRIT_4SEALS_4;
            case EnemyEnum.HOODEDFIGURE_HOODEDTENTAREA_1:
                return EnemyEnum.HOODEDFIGURE_HOODEDTENTAREA_2;
            case EnemyEnum.HOODEDFIGURE_HOODEDTENTAREA_2:
                return EnemyEnum.HOODEDFIGURE_HOODEDTENTAREA_3;
            // The four gang members lead in turn to the gang leader, so the last stage here is a
            // different kind of enemy and not a fifth member.
            case EnemyEnum.GANGMEMBER_NORTHKAARJA_01:
                return EnemyEnum.GANGMEMBER_NORTHKAARJA_02;
            case EnemyEnum.GANGMEMBER_NORTHKAARJA_02:
                return EnemyEnum.GANGMEMBER_NORTHKAARJA_03;
            case EnemyEnum.GANGMEMBER_NORTHKAARJA_03:
                return EnemyEnum.GANGMEMBER_NORTHKAARJA_04;
            case EnemyEnum.GANGMEMBER_NORTHKAARJA_04:
                return EnemyEnum.GANGLEADER_NORTHKAARJA;
            case EnemyEnum.SAVAHELPER_SV_1:
                return EnemyEnum.SAVAHELPER_SV_2;
            case EnemyEnum.WEAONUNLOADERTRAITOR1:
                return EnemyEnum.WEAONUNLOADERTRAITOR2;
            case EnemyEnum.WEAONUNLOADERTRAITOR2:
                return EnemyEnum.WEAONUNLOADERTRAITOR3;
            // The troop squads form the longest chain in this switch, running from squad 1 through
            // squad 10. Squad 10 has no case, so it returns NONE.
            case EnemyEnum.WITCMASTERARMY_TROOPSQUAD1:
                return EnemyEnum.WITCMASTERARMY_TROOPSQUAD2;
            case EnemyEnum.WITCMASTERARMY_TROOPSQUAD2:
                return EnemyEnum.WITCMASTERARMY_TROOPSQUAD3;
            case EnemyEnum.WITCMASTERARMY_TROOPSQUAD3:
                return EnemyEnum.WITCMASTERARMY_TROOPSQUAD4;
            case EnemyEnum.WITCMASTERARMY_TROOPSQUAD4:
                return EnemyEnum.WITCMASTERARMY_TROOPSQUAD5;
            case EnemyEnum.WITCMASTERARMY_TROOPSQUAD5:
                return EnemyEnum.WITCMASTERARMY_TROOPSQUAD6;
            case EnemyEnum.WITCMASTERARMY_TROOPSQUAD6:
                return EnemyEnum.WITCMASTERARMY_TROOPSQUAD7;
            case EnemyEnum.WITCMASTERARMY_TROOPSQUAD7:
                return EnemyEnum.WITCMASTERARMY_TROOPSQUAD8;
            case EnemyEnum.WITCMASTERARMY_TROOPSQUAD8:
                return EnemyEnum.WITCMASTERARMY_TROOPSQUAD9;
            case EnemyEnum.WITCMASTERARMY_TROOPSQUAD9:
                return EnemyEnum.WITCMASTERARMY_TROOPSQUAD10;
            case EnemyEnum.WITCMASTERARMY_HEADQUARTERGUARD1:
                return EnemyEnum.WITCMASTERARMY_HEADQUARTERGUARD2;
            case EnemyEnum.WITCMASTERARMY_HEADQUARTERGUARD2:
                return EnemyEnum.WITCMASTERARMY_HEADQUARTERGUARD3;
            case EnemyEnum.NECKLACEAMBUSHER_1:
                return EnemyEnum.NECKLACEAMBUSHER_2;
            case EnemyEnum.NECKLACEAMBUSHER_2:
                return EnemyEnum.NECKLACEAMBUSHER_3;
            // The link does not have to be numbered: CUTIEPIE leads straight to CUTIEPIEPROTECTOR.
            case EnemyEnum.CUTIEPIE:
                return EnemyEnum.CUTIEPIEPROTECTOR;
            case EnemyEnum.TUSKTRIO1:
                return EnemyEnum.TUSKTRIO2;
            case EnemyEnum.TUSKTRIO2:
                return EnemyEnum.TUSKTRIO3;
            // Road chains can stop early or skip numbers. ONROAD11 leads only to 12, which ends
            // that chain, while ONROAD31 runs through 32 to 33.
            case EnemyEnum.VAMPIREHUNTERONROAD11:
                return EnemyEnum.VAMPIREHUNTERONROAD12;
            case EnemyEnum.VAMPIREHUNTERONROAD31:
                return EnemyEnum.VAMPIREHUNTERONROAD32;
            case EnemyEnum.VAMPIREHUNTERONROAD32:
                return EnemyEnum.VAMPIREHUNTERONROAD33;
            case EnemyEnum.WAGONGUARD1:
                return EnemyEnum.WAGONGUARD2;
            case EnemyEnum.WAGONGUARD2:
                return EnemyEnum.WAGONGUARD3;
            case EnemyEnum.CULTLEADER1:
                return EnemyEnum.CULTLEADER2;
            // The GARLICONROAD groups are separate chains: 11 to 12, 21 to 23, and 41 to 44. No
            // case continues past the last number of a group.
            case EnemyEnum.GARLICONROAD11:
                return EnemyEnum.GARLICONROAD12;
            case EnemyEnum.GARLICONROAD21:
                return EnemyEnum.GARLICONROAD22;
            case EnemyEnum.GARLICONROAD22:
                return EnemyEnum.GARLICONROAD23;
            case EnemyEnum.GARLICONROAD41:
                return EnemyEnum.GARLICONROAD42;
            case EnemyEnum.GARLICONROAD42:
                return EnemyEnum.GARLICONROAD43;
            case EnemyEnum.GARLICONROAD43:
                return EnemyEnum.GARLICONROAD44;
            // Any enemy not listed above, NONE included, has no follow-up fight.
            default:
                return EnemyEnum.NONE;
        }
    }
}
