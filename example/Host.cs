// Plays the game's part: a new game starts and loads the plugin, then the arguments put flags.
using System;
using System.Linq;
using System.Reflection;
using LibCraftopia.Helper;
using LibCraftopia.Item;
using LibCraftopia.Loading;
using LibCraftopia.Registry;
using Oc;
using UnityEngine;

public static class Host
{
    public static void Main(params string[] args)
    {
        // Inst is static, so fresh instances are set here before the plugin starts, and one test
        // run's flags, dungeon or loading state do not carry into the next.
        SingletonMonoBehaviour<LoadingManager>.Inst = new();
        SingletonMonoBehaviour<RegistryManager>.Inst = new();
        SingletonMonoBehaviour<OcInstallObjMng>.Inst = new();
        SingletonMonoBehaviour<OcGameSceneTransformManager>.Inst = new();
        OcPlMaster.Inst = new();
        var points = OcPlMaster.Inst._PlStartPoint._StartPoint = new[] { new Transform(), new Transform { position = new Vector3(2, 0, 0) } };
        // at() reads the positions at each call, so each print shows where the two start points,
        // first (0, 0, 0) and (2, 0, 0), are at that moment.
        string at() => string.Join(" ", points.Select(t => t.position));

        var plugin = new PlayerSpawn.PlayerSpawn();
        // Start is a non-public instance method, so it is found and called by reflection; all
        // queued initialize loaders are then run.
        plugin.GetType().GetMethod("Start", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(plugin, null);
        SingletonMonoBehaviour<LoadingManager>.Inst.RunInitializeLoaders();

        // The indexer throws if no item was registered under this key.
        var flag = SingletonMonoBehaviour<RegistryManager>.Inst.GetRegistry<Item>()["net.beldatra.SpawnFlag"];
        var localization = SingletonMonoBehaviour<LocalizationHelper>.Inst;
        Console.WriteLine(localization.ItemFamilyTerms[flag.FamilyId].Languages[localization.EnglishIndex]);

        var installed = SingletonMonoBehaviour<OcInstallObjMng>.Inst._PlEquipBuff;
        foreach (var arg in args)
        {
            if (arg == "dungeon")
            {
                OcPlMaster.Inst.CurrentDungeonId = 1;
            }
            else if (arg == "loading")
            {
                SingletonMonoBehaviour<OcGameSceneTransformManager>.Inst.IsLoading = true;
            }
            else if (flag.PutHandler.IsPuttable())
            {
                // An argument that is neither keyword is read as x,y,z; with fewer than three
                // numbers, p[2] throws.
                var p = arg.Split(',').Select(float.Parse).ToArray();
                var equip = new OcPlEquip { Item = new() { Id = flag.Id } };
                equip.transform.position = new(p[0], p[1], p[2]);
                installed.Add(equip);
                flag.PutHandler.OnPut(equip);
            }
            Console.WriteLine("start points: " + at());
        }

        // Every placed flag is killed in placing order, only after all arguments are handled.
        installed.ForEach(flag.PutHandler.OnKilled);
        Console.WriteLine("flags removed, start points: " + at());
    }
}
