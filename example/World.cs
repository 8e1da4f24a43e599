/*
 * The game's part: the item database with its two engine prefabs, the save's registered engines,
 * the loader's calls to a mod, and Unity's call of Start on each component.
 */
using TLDLoader;
using UnityEngine;

public static class World
{
    public const int GasId = 1;
    public const int DieselId = 2;

    /// <summary>
    /// Replaces all three static instances, so each call starts from an empty save. The prefabs get
    /// idInSave 0 and are not registered.
    /// </summary>
    public static void Build(int seed, bool load)
    {
        mainscript.M = new mainscript { seed = seed, load = load };
        savedatascript.d = new savedatascript();
        itemdatabase.d = new itemdatabase { gcar06enginebenzin = Engine(GasId, 0), gcar06enginediesel = Engine(DieselId, 0) };
    }

    public static GameObject Register(int id, int idInSave)
    {
        GameObject engine = Engine(id, idInSave);
        // Dictionary.Add throws on an idInSave that is already registered.
        savedatascript.d.toSaveStuff.Add(idInSave, engine.GetComponent<tosaveitemscript>());
        return engine;
    }

    static GameObject Engine(int id, int idInSave)
    {
        // Any id other than DieselId is named "gas", an id such as 99 included.
        var engine = new GameObject { name = id == DieselId ? "diesel" : "gas" };
        var item = engine.AddComponent<tosaveitemscript>();
        item.id = id;
        item.idInSave = idInSave;
        var script = engine.AddComponent<enginescript>();
        script.SMotor = engine.AddComponent<AudioSource>();
        script.SAlap = engine.AddComponent<AudioSource>();
        // Two renderers are added, and the tests check the colour on each of them.
        engine.AddComponent<MeshRenderer>();
        engine.AddComponent<MeshRenderer>();
        return engine;
    }

    public static void Load(Mod mod)
    {
        // dbLoad runs only when the mod sets LoadInDB, and always before OnLoad.
        if (mod.LoadInDB)
            mod.dbLoad();
        mod.OnLoad();
    }

    public static void Start(GameObject engine)
    {
        // GetMethod finds only a public method named Start, and components without one are
        // skipped. Invoke passes no arguments, so Start must take no parameters.
        foreach (MonoBehaviour component in engine.GetComponentsInChildren<MonoBehaviour>())
            component.GetType().GetMethod("Start")?.Invoke(component, null);
    }
}
