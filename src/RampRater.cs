/*
 * Keeps a static table of fourteen ramp types, each with a name, description and spawn
 * probability, and picks ramp types at random weighted by those probabilities. initalizeData must
 * run first: it allocates the table with placeholder entries and fills it from data(). Stage
 * arrays (rampS1 and the rest) are filled by initStages from a definition array and later applied
 * with setStage, which overwrites every probability; isolateRamp overwrites them for testing.
 * useType then draws repeatedly until a ramp passes its probability check.
 */
using UnityEngine;

public static class RampRater
{
  
    /// <summary>
    /// Size of the ramp table and of every stage array; valid ramp indexes are 0 to 13.
    /// </summary>
    public const int rampType = 14; 

    private static int lastRamp = 0; //controll repeat of same ramp
    class rampData
    {
        /// <summary>
        /// Percentage chance, 0 to 100, that a drawn ramp is accepted in useType.
        /// </summary>
        public int probability; //store value of rarity
        public string name; //store name
        public string description;//store description
    }
    /// <summary>
    /// Null until initalizeData runs; every other method reads it.
    /// </summary>
    static rampData[] ramp;

    //ramp rarity data
    public static int[] rampS1;
    public static int[] rampS2;
    public static int[] rampS3;
    public static int[] rampS4;
    public static int[] rampS5;
    public static int[] rampS6;
    public static int[] rampS7;
    public static int[] rampS8;
    public static int[] rampS9;
    public static int[] rampS10;
    public static int[] rampS11;
    public static int[] rampS12;
    public static int[] rampS13;
    public static int[] rampS14;
    public static int[] rampS15;
    public static int[] rampS16;
    public static int[] rampS17;
    public static int[] rampS18;
    public static int[] rampS19;
    public static int[] rampS20;
    public static int[] rampS21;
    public static int[] rampS22;
    public static int[] rampS23;
    public static int[] rampS24;
    public static int[] rampS25;
    public static int[] rampS26;
    public static int[] rampS27;
    public static int[] rampS28;
    public static int[] rampS29;
    public static int[] rampS30;
    public static int[] rampS31;
    public static int[] rampS32;
    public static int[] rampS33;
    public static int[] rampS34;
    public static int[] rampS35;
    public static int[] rampS36;
    public static int[] rampS37;
    public static int[] rampS38;
    public static int[] rampS39;
    public static int[] rampS99;

    public static void initalizeData() {  //initail setup in the data structure
        // Entries are created before data() runs because data() only assigns fields and would fail
        // on null entries.
        ramp = new rampData[rampType];
        for (int i = 0; i < rampType; i++)
        {
            ramp[i] = new rampData();
            ramp[i].probability = 0;
            ramp[i].name = "null";
            ramp[i].description = "null";
        }
        data();
    }
    public static void isolateRamp(int pick) //ramp testing
    {
        Debug.Log("Ramp isolation mode: " + ramp[pick].name);
        for (int i = 0; i < rampType; i++)
        {
            ramp[i].probability = 0;
        }
        // Only two ramps stay eligible: Platform at 50 and the picked ramp at 30. If pick is 0,
        // Platform ends at 30 and is the only candidate.
        ramp[0].probability = 50;
        ramp[pick].probability = 30;


    }
    public static void setStage(int[] rampStage) //sets probability value of ramps based on the stage and its rarity levels
    {
        for (int i = 0; i < rampType; i++)
        {
            // rampStage must hold at least rampType (14) values, or this indexing throws.
            ramp[i].probability = rampStage[i];
        }
    }

    public static void initStages(ref int[] rampInit, int[] define) // var you need to set - the define array in Ramp rater
    {
        
       // The target is always replaced by a fresh 14-entry array; when define has a different
       // length the copy is skipped and the target stays all zeros.
       rampInit = new int[rampType];
        if (rampInit.Length != define.Length)
        {

            Debug.Log("define stages length doesn't match");
            return;
        }

            for (int i = 0; i < rampType; i++)
        {
            rampInit[i] = define[i];
        }

    }
    public static string getInfo(int select) {
        return ramp[select].description;
    }
    public static string getName(int select) {
        return ramp[select].name;
    }
    public static int useType() {
        bool useType = false;
        int type = 0;
        // Rejection sampling: each attempt picks a uniform index and accepts it when its
        // probability beats a fresh 0 to 99 roll. For example Platform at 50 passes on 50 of the
        // 100 possible rolls. The loop only ends once a ramp is accepted, so at least one
        // probability must be above zero.
        while (!useType)
        {
            // The integer overload of Random.Range excludes the upper bound, so this yields 0 to
            // 13.
            int random = Random.Range(0, rampType); // generated a random pick
            if (random == rampType && random != lastRamp)
                random = 13; //twirler fix
            if (ramp[random].probability > Random.Range(0, 100))
            {
                type = random;
                useType = true;
            }
            else
            {
                useType = false;
            }
                

        }

        lastRamp = type;
        return type;
    }

    /// <summary>
    /// Default probabilities total 181; since useType draws indexes uniformly and accepts with
    /// chance value/100, each ramp's overall share is its value over 181, e.g. Platform 50/181,
    /// about 28%.
    /// </summary>
    public static void data(){
        ramp[2].name = "Holes";
        ramp[2].probability = 25;
        ramp[2].description = "Holes are easy to avoid. You can easily roll over them at normal speed.";

        ramp[1].name = "Mines";
        ramp[1].probability = 15;
        ramp[1].description = "These proximity mines will detonate if you stay close to them for too long.";

        ramp[0].name = "Platform";
        ramp[0].probability = 50;
        ramp[0].description = "The goal is simple. Stay on the platform. Hold your device normally to begin rolling. Tilt up and down to decelerate and accelerate . Tilt left and right to rotate the platform.";

        ramp[3].name = "Canon";
        ramp[3].probability = 4;
        ramp[3].description = "Canons are design to accurately target you. They rarely miss. Stay away from areas that you can fall through when you are about to get hit.";

        ramp[4].name = "Firewall";
        ramp[4].probability = 10;//how often do they appear
        ramp[4].description = "If you touch an activate firewall. The flames will cause you to flinch. They are high, so you cannot jump over the flames.";

        ramp[5].name = "Trap Doors";
        ramp[5].probability = 15;
        ramp[5].description = "These are larger than holes. They may open when you are nearby. It is usually easy to roll over them.";

        ramp[6].name = "Grenade Throwers";
        ramp[6].probability = 2;
        ramp[6].description = "Grenade Throwers will release a batch of time bombs. Roll away from them to avoid getting blown off the platform. They are very dangerous in large numbers.";

        ramp[7].name = "Wind Generators";
        ramp[7].probability = 10;
        ramp[7].description = "When passing a Wind Generator, tilt the platform to roll in the opposite direction of the wind. Watch out for the wind direction.";

        ramp[8].name = "Bulldozers";
        ramp[8].probability = 10;
        ramp[8].description = "Bulldozer are rigid vehicles. Avoid rolling in front of them or they will push you off the platform.";

        ramp[9].name = "Teleporters";
        ramp[9].probability = 5;
        ramp[9].description = "Entering a teleporter will instantly teleport you to any random horizontal location. There is a good chance you will end up near the edge of the platform.";

        ramp[10].name = "Lifts";
        ramp[10].probability = 5;
        ramp[10].description = "These three lifts will randomly move up and down. If unlucky, you may bump yourself off the platform.";

        ramp[11].name = "Moon Doors";
        ramp[11].probability = 10;
        ramp[11].description = "These are very large openings. The doors have unstable forcefield. Roll away from them when they are unstable.";

        ramp[12].name = "Spikes";
        ramp[12].probability = 10;
        ramp[12].description = "Two spikes will ram out from any location on any angle. If you get struck, try to keep your balance.";

        ramp[13].name = "Twirlers";
        ramp[13].probability = 10;
        ramp[13].description = "Opens up eight arms and can spin in both directions. It has many ways to sweep you off the platform.";

        Debug.Log("Default Ramp data initialized");
    }

}
