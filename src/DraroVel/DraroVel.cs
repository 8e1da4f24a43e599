/*
 * Attaches upgrade components to the petrol and diesel engine prefabs, and randomly turns some
 * engine instances into tuned variants. dbLoad loads six sound clips into static fields and adds
 * GasEngine or DieselEngine to the two prefabs. When the game is not loading a save, OnLoad also
 * adds these components to matching items that are already registered. When a component starts, it
 * seeds a random draw from the item's save id and the world seed. On a hit it recolours the meshes
 * and rewrites the engine's tuning and sounds, so dbLoad must run before any engine starts.
 */
using UnityEngine;
using TLDLoader;
using System.Collections.Generic;


namespace DraroVel
{
    public partial class DraroVel : Mod
    {
        public static AudioClip EngineGas;
        public static AudioClip EngineDiesel;
        public static AudioClip EngineDieselIdle;
        public static AudioClip EngineGasIdle;
        public static AudioClip EngineDieselStartup;
        public static AudioClip EngineGasStartup;

        public override string ID => "DraroVel";
        public override string Name => "Luxury engines";
        public override string Author => "Sam Example and Alex Sample";
        public override string Version => "1.2.0.3";

        public override bool UseAssetsFolder => true;
        /// <summary>
        /// Runs once per engine instance when Unity calls Start, so each object is judged and
        /// changed at most once.
        /// </summary>
        public class DieselEngine : MonoBehaviour
        {

            public void Start()
            {
                {
                    tosaveitemscript saveItem = null;
                    base.gameObject.TryGetComponent<tosaveitemscript>(out saveItem);
                    var carseedForEngineType = new System.Random(saveItem.idInSave * (mainscript.M.seed != 0 ? mainscript.M.seed : saveItem.idInSave));
                }
                {

                    // The draw depends only on save id plus world seed, so an engine gets the same
                    // answer on every load; for example, id 10 in seed 5 always seeds Random with
                    // 15. Next(0, 3) returns 0, 1 or 2, which upgrades about one diesel in three.
                    if (new System.Random(base.gameObject.GetComponent<tosaveitemscript>().idInSave + mainscript.M.seed).Next(0, 3) == 1)
                    {
                      
                       
                        enginescript enginescript = base.gameObject.GetComponent<enginescript>();
                        MeshRenderer[] componentsInChildren = base.gameObject.GetComponentsInChildren<MeshRenderer>();
                        for (int i = 0; i < componentsInChildren.Length; i++)
                        {
                            // Reading material gives each renderer its own copy, so only this
                            // engine turns dark grey and the prefab's shared material is left
                            // unchanged.
                            componentsInChildren[i].material.color = new Color(0.3f, 0.3f, 0.3f, 1f);
                        }
                        enginescript.OilConsumptionModifier = 2.5f;
                        enginescript.minSuppliedFuel = 0.065f;
                        enginescript.T.F.maxC = 5f;
                        enginescript.maxRpm = 6250f;
                        enginescript.maxAlapPitch = 1.2f;
                        enginescript.minAlapPitch = 0.7f;
                        enginescript.maxMotorPitch = 1.6f;
                        enginescript.minMotorPitch = 0.7f;
                        enginescript.startChance = 0.4f;
                        enginescript.alapRpm = 700f;
                        // Keys map rpm to torque and are interpolated between points. Torque peaks
                        // at 140 at 2500 rpm, then drops steeply from 80 at 5750 rpm to 0 at 6250
                        // rpm, the same value as maxRpm.
                        enginescript.torqueCurve = new AnimationCurve(new Keyframe[]
                        {

                            new Keyframe(0f,0f),
                            new Keyframe(700f,45f),
                            new Keyframe(1000f ,50f),
                            new Keyframe(1500f ,80f),
                            new Keyframe(2000f ,120f),
                            new Keyframe(2500f ,140f),
                            new Keyframe(3000f,133f),
                            new Keyframe(3500f,129f),
                            new Keyframe(4000f ,123f),
                            new Keyframe(4500f,117f),
                            new Keyframe(5000f,110f),
                            new Keyframe(5250f,105f),
                            new Keyframe(5500f ,95f),
                            new Keyframe(5750f ,80f),
                            new Keyframe(6000f,20f),
                            new Keyframe(6250f,0f)
                       
                        });
                        // The sound sources keep their settings and only their clips are swapped,
                        // while SStart is replaced outright.
                        enginescript.SMotor.clip = EngineDiesel;
                        enginescript.SAlap.clip = EngineDieselIdle;
                        enginescript.SStart = EngineDieselStartup;

                    }
                }
            }
        }
        public class GasEngine : MonoBehaviour
        {

            public void Start()
            {
                tosaveitemscript saveItem = null;
                {
                    base.gameObject.TryGetComponent<tosaveitemscript>(out saveItem);
                    var carseedForEngineType = new System.Random(saveItem.idInSave * (mainscript.M.seed != 0 ? mainscript.M.seed : saveItem.idInSave));
                }
                {

                    // Uses the same fixed draw as the diesel, but Next(0, 4) yields 0 to 3, so
                    // about one petrol engine in four is upgraded.
                    if (new System.Random(base.gameObject.GetComponent<tosaveitemscript>().idInSave + mainscript.M.seed).Next(0, 4) == 1)
                    {
                      
                       
                        enginescript enginescript = base.gameObject.GetComponent<enginescript>();
                        MeshRenderer[] componentsInChildren = base.gameObject.GetComponentsInChildren<MeshRenderer>();
                        for (int i = 0; i < componentsInChildren.Length; i++)
                        {
                            componentsInChildren[i].material.color = new Color(0.97f, 0.858f, 0.097f, 1f);
                        }
                        enginescript.OilConsumptionModifier = 5f;
                        enginescript.minSuppliedFuel = 0.07f;
                        enginescript.T.F.maxC = 6f;
                        enginescript.maxRpm = 7250f;
                        enginescript.maxAlapPitch = 2.5f;
                        enginescript.minAlapPitch = 0.5f;
                        enginescript.maxMotorPitch = 1.3f;
                        enginescript.minMotorPitch = 0.5f;
                        enginescript.startChance = 0.69f;
                        enginescript.alapRpm = 800f;
                        // Torque peaks later than on the diesel, at 156 at 4600 rpm, then tapers
                        // to 100 at 7000 rpm and reaches 0 at 7200 rpm. From there up to the 7250
                        // maxRpm, the curve holds its last key of zero.
                        enginescript.torqueCurve = new AnimationCurve(new Keyframe[]
                        {
       
                            new Keyframe(0f,0f),
                            new Keyframe(800f,40f),
                            new Keyframe(1000f ,50f),
                            new Keyframe(1500f ,75f),
                            new Keyframe(1900f ,85f),
                            new Keyframe(2300f ,95f),
                            new Keyframe(3000f,116f),
                            new Keyframe(3250f,122f),
                            new Keyframe(3500f ,128f),
                            new Keyframe(3750f,136f),
                            new Keyframe(4000f,145f),
                            new Keyframe(4200f,149f),
                            new Keyframe(4400f,153f),
                            new Keyframe(4600f,156f),
                            new Keyframe(4800f,152f),
                            new Keyframe(5000f,147f),
                            new Keyframe(5500f,138f),
                            new Keyframe(6000f,126f),
                            new Keyframe(6500f,116f),
                            new Keyframe(6850f,108f),
                            new Keyframe(7000f,100f),
                            new Keyframe(7200f,0f)

                        });
                        enginescript.SMotor.clip = EngineGas;
                        enginescript.SAlap.clip = EngineGasIdle;
                        enginescript.SStart = EngineGasStartup;


                    }
                }
            }
        }

        public override void OnLoad()
        {
            // dbLoad runs first so that the clips and prefab components exist before any item is
            // scanned.
            dbLoad();
            if (!mainscript.M.load)
            {

                // Every registered item whose id matches a prefab's id gets the matching
                // component, which then starts and rolls on its own.
                foreach (KeyValuePair<int, tosaveitemscript> entry in savedatascript.d.toSaveStuff)
                {
                    {
                        // The null check keeps one component per object, so repeated passes never
                        // add a second copy.
                        if (entry.Value != null && entry.Value.id == itemdatabase.d.gcar06enginebenzin.GetComponent<tosaveitemscript>().id && entry.Value.gameObject.GetComponent<GasEngine>() == null)
                            entry.Value.gameObject.AddComponent<GasEngine>();
                        if (entry.Value != null && entry.Value.id == itemdatabase.d.gcar06enginediesel.GetComponent<tosaveitemscript>().id && entry.Value.gameObject.GetComponent<DieselEngine>() == null)
                            entry.Value.gameObject.AddComponent<DieselEngine>();
                    }
                }
            }

        }
        public override void OnGUI()
        {

        }

        /// <summary>
        /// Left empty: nothing is re-applied each frame, and all changes happen in Start and the
        /// load hooks.
        /// </summary>
        public override void Update()
        {

        }

        public override void OnMenuLoad()
        {


        }

        public override void dbLoad()
        {
            AssetBundle assetBundle = LoadAssets.LoadBundle(this, "sounds");
            // All clips are read before Unload(false), which frees the bundle but keeps the loaded
            // clips alive for the static fields.
            DraroVel.EngineGas = assetBundle.LoadAsset<AudioClip>("golf_offlow");
            DraroVel.EngineDiesel = assetBundle.LoadAsset<AudioClip>("golf_diesel_2krpmlooop");
            DraroVel.EngineDieselIdle = assetBundle.LoadAsset<AudioClip>("golf__diesel_idle");
            DraroVel.EngineGasIdle = assetBundle.LoadAsset<AudioClip>("golf__gas_idle");
            DraroVel.EngineDieselStartup = assetBundle.LoadAsset<AudioClip>("golf_diesel_startup");
            DraroVel.EngineGasStartup = assetBundle.LoadAsset<AudioClip>("golf_gas_startup");
            assetBundle.Unload(false);
            // Components on a prefab are copied onto every object instantiated from it. The checks
            // matter because OnLoad calls dbLoad as well, and a repeat call must not add a second
            // component.
            if (itemdatabase.d.gcar06enginebenzin.GetComponent<GasEngine>() == null)
            {
                itemdatabase.d.gcar06enginebenzin.AddComponent<GasEngine>();
            }
            if (itemdatabase.d.gcar06enginediesel.GetComponent<DieselEngine>() == null)
            {
                itemdatabase.d.gcar06enginediesel.AddComponent<DieselEngine>();
            }

        }

        public override bool LoadInDB => true;
    }
}
