/*
 * Plays the game and its mod loader: builds the world from the arguments, loads the mod, starts
 * every engine and prints what became of each.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Reads a seed and an optional "load" flag, builds the world, then registers one engine for each
// gas:ID or diesel:ID argument. It loads the mod and runs Start on every registered engine. Each
// engine prints as stock while its torque curve is still null, or else its max rpm, colour and
// clips. The last line counts the mod's components on the two prefabs. Bad arguments print the
// usage text and exit with 2.
if (args.Length < 1 || !int.TryParse(args[0], out int seed))
    return Usage();
bool load = args.Length > 1 && args[1] == "load";
World.Build(seed, load);
var engines = new List<GameObject>();
// Engine arguments begin after the seed, and after "load" when it is given; for "7 load gas:3" the
// loop starts at index 2.
for (int i = load ? 2 : 1; i < args.Length; i++)
{
    string[] parts = args[i].Split(':');
    // Any type name other than gas or diesel gives kind 0, which the next check rejects.
    int kind = parts[0] == "gas" ? World.GasId : parts[0] == "diesel" ? World.DieselId : 0;
    // A repeated idInSave is refused here because Register adds it with Dictionary.Add, which
    // would throw.
    if (parts.Length != 2 || kind == 0 || !int.TryParse(parts[1], out int idInSave) || savedatascript.d.toSaveStuff.ContainsKey(idInSave))
        return Usage();
    engines.Add(World.Register(kind, idInSave));
}

var mod = new DraroVel.DraroVel();
Console.WriteLine($"{mod.Name} {mod.Version} by {mod.Author}");
// The mod loads only after all engines are registered, so they are already in toSaveStuff when it
// loads.
World.Load(mod);
engines.ForEach(World.Start);

foreach (GameObject engine in engines)
{
    enginescript script = engine.GetComponent<enginescript>();
    Console.Write($"{engine.name} {engine.GetComponent<tosaveitemscript>().idInSave}: ");
    // The world never sets a torque curve, so a null one means the engine was left as built.
    if (script.torqueCurve == null)
    {
        Console.WriteLine("stock");
        continue;
    }
    // Only the first of the engine's two renderers is read.
    Color colour = engine.GetComponent<MeshRenderer>().material.color;
    Console.WriteLine($"upgraded, maxRpm {script.maxRpm}, colour ({colour.r}, {colour.g}, {colour.b}), clips {script.SMotor.clip.name}, {script.SAlap.clip.name}, {script.SStart.name}");
}
Console.WriteLine($"gas prefab: {itemdatabase.d.gcar06enginebenzin.GetComponentsInChildren<DraroVel.DraroVel.GasEngine>().Length} GasEngine, diesel prefab: {itemdatabase.d.gcar06enginediesel.GetComponentsInChildren<DraroVel.DraroVel.DieselEngine>().Length} DieselEngine");
return 0;

static int Usage()
{
    Console.Error.WriteLine("usage: example SEED [load] [gas:ID | diesel:ID]...");
    return 2;
}
