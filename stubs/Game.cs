/*
 * Stand-in for the game's own scripts: only the fields that the mod reads and writes.
 */
using System.Collections.Generic;
using UnityEngine;

public class mainscript : MonoBehaviour
{
    public static mainscript M;
    public int seed;
    public bool load;
}

public class savedatascript : MonoBehaviour
{
    public static savedatascript d;
    public Dictionary<int, tosaveitemscript> toSaveStuff = new Dictionary<int, tosaveitemscript>();
}

public class itemdatabase : MonoBehaviour
{
    public static itemdatabase d;
    public GameObject gcar06enginebenzin;
    public GameObject gcar06enginediesel;
}

public class tosaveitemscript : MonoBehaviour
{
    public int id;
    public int idInSave;
}

public class enginescript : MonoBehaviour
{
    public float OilConsumptionModifier, minSuppliedFuel, maxRpm, maxAlapPitch, minAlapPitch;
    public float maxMotorPitch, minMotorPitch, startChance, alapRpm;
    public AnimationCurve torqueCurve;
    public AudioSource SMotor, SAlap;
    public AudioClip SStart;
    public Tank T = new Tank();

    public class Tank
    {
        public Fluid F = new Fluid();
    }

    public class Fluid
    {
        public float maxC;
    }
}
