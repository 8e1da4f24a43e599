/*
 * Drives the mod through World the way the program does and checks what it makes of the engines.
 * Parallel runs are disabled because World and the mod keep static state, such as the three
 * singletons and the mod's static clips. Each test resets that state with World.Build. With seed
 * 5, the tests expect the diesel with idInSave 10 and the gas engine with idInSave 2 to be
 * upgraded. The ones with idInSave 11 and 3 are expected to stay stock.
 */
using UnityEngine;
using Xunit;
using Mod = DraroVel.DraroVel;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DraroVelTests
{
    /// <summary>
    /// Builds a new-game world with one registered engine, loads the mod and then runs Start, in
    /// the program's order.
    /// </summary>
    static GameObject Started(int seed, int id, int idInSave)
    {
        World.Build(seed, false);
        GameObject engine = World.Register(id, idInSave);
        World.Load(new Mod());
        World.Start(engine);
        return engine;
    }

    static void AssertColour(GameObject engine, Color colour)
    {
        // Every renderer must carry the colour, and Color is compared by the struct's
        // field-by-field Equals, so the values must match exactly.
        Assert.All(engine.GetComponentsInChildren<MeshRenderer>(), renderer => Assert.Equal(colour, renderer.material.color));
    }

    [Fact]
    public void DbLoadReadsTheSixClipsAndAddsOneComponentToEachPrefab()
    {
        World.Build(5, false);
        // Clears the static clips first, so that the asserts below cannot pass on clips left by an
        // earlier test.
        Mod.EngineGas = Mod.EngineDiesel = Mod.EngineDieselIdle = Mod.EngineGasIdle = Mod.EngineDieselStartup = Mod.EngineGasStartup = null;
        var mod = new Mod();
        mod.dbLoad();
        // A second dbLoad call, so the Single checks below also expect no second component on
        // either prefab.
        mod.dbLoad();

        Assert.Equal("golf_offlow", Mod.EngineGas.name);
        Assert.Equal("golf_diesel_2krpmlooop", Mod.EngineDiesel.name);
        Assert.Equal("golf__diesel_idle", Mod.EngineDieselIdle.name);
        Assert.Equal("golf__gas_idle", Mod.EngineGasIdle.name);
        Assert.Equal("golf_diesel_startup", Mod.EngineDieselStartup.name);
        Assert.Equal("golf_gas_startup", Mod.EngineGasStartup.name);
        Assert.Single(itemdatabase.d.gcar06enginebenzin.GetComponentsInChildren<Mod.GasEngine>());
        Assert.Single(itemdatabase.d.gcar06enginediesel.GetComponentsInChildren<Mod.DieselEngine>());
    }

    [Fact]
    public void OnLoadOnANewGameGivesEachMatchingEngineOneComponent()
    {
        World.Build(5, false);
        GameObject gas = World.Register(World.GasId, 2);
        GameObject diesel = World.Register(World.DieselId, 10);
        // Id 99 matches neither engine type and must get no component.
        GameObject other = World.Register(99, 20);
        // An entry with no item; the test expects loading to get through it without throwing.
        savedatascript.d.toSaveStuff.Add(30, null);
        var mod = new Mod();
        World.Load(mod);
        // OnLoad runs a second time after World.Load, and the Single checks expect it to add
        // nothing more.
        mod.OnLoad();

        Assert.Single(gas.GetComponentsInChildren<Mod.GasEngine>());
        Assert.Null(gas.GetComponent<Mod.DieselEngine>());
        Assert.Single(diesel.GetComponentsInChildren<Mod.DieselEngine>());
        Assert.Null(diesel.GetComponent<Mod.GasEngine>());
        Assert.Null(other.GetComponent<Mod.GasEngine>());
        Assert.Null(other.GetComponent<Mod.DieselEngine>());
    }

    [Fact]
    public void OnLoadOnALoadedSaveAddsNothing()
    {
        // With load set, the world stands for a loaded save rather than a new game.
        World.Build(5, true);
        GameObject gas = World.Register(World.GasId, 2);
        World.Load(new Mod());

        Assert.Null(gas.GetComponent<Mod.GasEngine>());
    }

    [Fact]
    public void DieselEngineOnAHitBecomesTheTunedDiesel()
    {
        GameObject engine = Started(5, World.DieselId, 10);
        enginescript script = engine.GetComponent<enginescript>();

        Assert.Equal(6250f, script.maxRpm);
        Assert.Equal(5f, script.T.F.maxC);
        AssertColour(engine, new Color(0.3f, 0.3f, 0.3f, 1f));
        Assert.Same(Mod.EngineDiesel, script.SMotor.clip);
        Assert.Same(Mod.EngineDieselIdle, script.SAlap.clip);
        Assert.Same(Mod.EngineDieselStartup, script.SStart);
        Assert.Equal(16, script.torqueCurve.keys.Length);
        // The sixth key must match exactly in both time and value.
        Assert.Equal(new Keyframe(2500f, 140f), script.torqueCurve.keys[5]);
    }

    [Fact]
    public void GasEngineOnAHitBecomesTheTunedPetrolEngine()
    {
        GameObject engine = Started(5, World.GasId, 2);
        enginescript script = engine.GetComponent<enginescript>();

        Assert.Equal(7250f, script.maxRpm);
        Assert.Equal(6f, script.T.F.maxC);
        AssertColour(engine, new Color(0.97f, 0.858f, 0.097f, 1f));
        Assert.Same(Mod.EngineGas, script.SMotor.clip);
        Assert.Same(Mod.EngineGasIdle, script.SAlap.clip);
        Assert.Same(Mod.EngineGasStartup, script.SStart);
        Assert.Equal(new Keyframe(4600f, 156f), script.torqueCurve.keys[13]);
    }

    [Fact]
    public void AMissedDrawLeavesTheEngineAsItWas()
    {
        // With seed 5, these ids are expected to miss, leaving each field at its default value.
        foreach (GameObject engine in new[] { Started(5, World.DieselId, 11), Started(5, World.GasId, 3) })
        {
            enginescript script = engine.GetComponent<enginescript>();
            Assert.Equal(0f, script.maxRpm);
            Assert.Null(script.torqueCurve);
            Assert.Null(script.SMotor.clip);
            AssertColour(engine, default(Color));
        }
    }
}
