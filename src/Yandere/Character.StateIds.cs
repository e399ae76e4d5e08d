/*
 * Declares the numbered states a Character can be in, and a small record pairing a state with a
 * goal position, goal object and goal number.
 */
using UnityEngine;

namespace Yandere
{
    public partial class Character : MonoBehaviour
    {
        /// <summary>
        /// Values are explicit and grouped by topic, not by number. 0 to 55 are each used once,
        /// plus 99, so a new state needs a number that is not yet taken. A repeated number would
        /// compile but make two names equal. Being private, these names are usable only inside
        /// Character.
        /// </summary>
        private enum st
        {
            //状態
            freetime = 0,
            escape = 1,
            escape2 = 2,
            gotoAccident = 3,
            gotoCapture = 4,
            basement = 47,
            catchball = 48,
            inBox = 49,
            gotoLocker = 5,
            gotoLocker2 = 6,
            toTennisClub = 9,
            toSwimmingClub = 10,
            toGameClub = 23,
            toKarateClub = 25,
            toBaskeClub = 29,
            toMusicClub = 43,
            toSoccerClub = 44,
            toCookingClub = 45,
            toGardeningClub = 46,
            toBaseBallClub = 51,
            gotoGate = 7,
            gotoGate2 = 8,
            gotoClassRoom = 11,
            gotoSchool = 12,
            afterSchool = 13,
            cleanSchool = 50,
            finStudy = 14,
            finStudyAll = 15,
            library = 38,
            council = 39,
            sea = 40,
            shrine = 52,
            sadouClub = 53,
            bad = 41,
            reimu = 42,
            actToilet = 18,
            mensToilet = 37,
            allSchoolMeetings = 30,
            physicalMeasure = 31,
            barber = 54,
            clothes = 55,
            gotoShop = 16,
            waitShop = 17,
            gotoShop2 = 26,
            waitShop2 = 27,
            cafe = 34,
            cafeMaid = 35,
            attack = 28,
            talking = 19,
            FollowMe = 20,
            Call = 21,
            zombie = 22,
            home = 24,
            home2 = 32,
            zombie2 = 36,
            sakura = 33,
            idle = 99,
        };

        /// <summary>
        /// state is an int, so a st value must be cast to store it here.
        /// </summary>
        private struct stateInfo
        {
            public int state;
            public Vector3 goalPos;
            public GameObject goal;
            public int goalNo;
        }

       
    }
}
