/*
 * Adds a placeable spawn flag item that moves the player start points to where it is put down and
 * restores them when it is destroyed. During loading, the plugin reads an asset bundle from its
 * own folder, registers an item family with localized names, and then registers an item that uses
 * the bundle's model and has a put handler attached. The handler refuses placement inside a
 * dungeon or when an equip with the same item id is already installed. On placement it saves the
 * current start positions so that OnKilled can put them back.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using BepInEx;
using UnityEngine;
using LibCraftopia.Loading;
using LibCraftopia.Item;
using LibCraftopia.Resource;
using LibCraftopia.Registry;
using UnityEngine.SceneManagement;
using LibCraftopia.Scene;
using LibCraftopia.Helper;
using I2.Loc;
using Oc;
using HarmonyLib;
using System.Linq;
using Oc.Item;
using LibCraftopia.Building;
using Oc.Item.Building;
using LibCraftopia.Craft;
using Oc.Crafting;
using Oc.Item.Weapon;
using LibCraftopia.Action.Building;
using LibCraftopia.UI.Inventory;
using LibCraftopia.Placement;
using Oc.Effect;

namespace PlayerSpawn
{
    public class SpawnFlagPutHandler : LibCraftopia.Item.IItemPutHandler
    {
        /// <summary>
        /// Registry id of the flag item, matched against installed equips to find a flag that is
        /// already placed.
        /// </summary>
        private int id;
        /// <summary>
        /// Start point positions saved by OnPut; while this is null, OnKilled leaves the start
        /// points alone.
        /// </summary>
        private Vector3[] original;

        public SpawnFlagPutHandler(int id)
        {
            this.id = id;
        }

        public bool IsPuttable()
        {
            // A dungeon id of zero or more counts as being inside a dungeon, so the flag is
            // rejected and the player sees a speech bubble.
            if (OcPlMaster.Inst.CurrentDungeonId >= 0)
            {
                SingletonMonoBehaviour<OcUI_SpeechBubbleHandler>.Inst.PopMessage(OcPlMaster.Inst, "スポーンフラッグはダンジョン内には設置できません。");
                return false;
            }
            // Reads the private list of installed player equips by field name through Harmony.
            var buffers = AccessTools.FieldRefAccess<OcInstallObjMng, List<OcPlEquip>>(SingletonMonoBehaviour<OcInstallObjMng>.Inst, "_PlEquipBuff");
            if (buffers.Find(e => e.Item.Id == this.id)!=null)
            {
                SingletonMonoBehaviour<OcUI_SpeechBubbleHandler>.Inst.PopMessage(OcPlMaster.Inst, "スポーンフラッグは同じマップに1つしか設置できません。");
                return false;
            }
            return true;
        }

        public void OnKilled(OcPlEquip equip)
        {
            if (original != null)
            {
                // Restores the points by index, which assumes the array has the same length it had
                // when OnPut saved it.
                var ft = AccessTools.FieldRefAccess<OcPlStartPoint, Transform[]>(AccessTools.FieldRefAccess<OcPlMaster, OcPlStartPoint>(OcPlMaster.Inst, "_PlStartPoint"), "_StartPoint");
                for (int i = 0; i < original.Length; ++i)
                {
                    ft[i].position = original[i];
                }
                original = null;
            }
        }

        public void OnPut(OcPlEquip equip)
        {
            var pos = equip.transform.position;
            var ft = AccessTools.FieldRefAccess<OcPlStartPoint, Transform[]>(AccessTools.FieldRefAccess<OcPlMaster, OcPlStartPoint>(OcPlMaster.Inst, "_PlStartPoint"), "_StartPoint");
            // Snapshot is taken before any point moves and replaces any earlier snapshot.
            original = ft.Select(t => t.position).ToArray();
            // The reference point is the master's net player id minus one, falling back to 0 when
            // out of range: id 1 gives 0, id 0 gives -1 and then 0, and id 5 with four points
            // gives 0.
            var npid = SingletonMonoBehaviour<OcNetMng>.Inst.NetPlId_Master - 1;
            if (npid < 0 || ft.Length <= npid)
            {
                npid = 0;
            }
            var np = ft[npid].position; // スポーン基準位置を取得する
            // All points move by the same offset, so their layout is kept: reference (10,0,10),
            // other (12,0,10), flag (100,5,50) gives (102,5,50).
            foreach (var t in ft)
            {
                var diff = t.position - np; // スポーン基準位置との差分
                t.position = pos + diff; // 基準位置との差を保ってスポーン位置に配置する
            }
            // During a scene load the player respawns at once, so the moved points take effect.
            if (SingletonMonoBehaviour<OcGameSceneTransformManager>.Inst.IsLoading)
            {
                OcPlMaster.Inst.respawn();
            }
        }
    }

    [BepInPlugin("net.beldatra.craftopia.mod.PlayerSpawn", "PlayerSpawn", "1.0.0.0")]
    [BepInDependency("com.craftopia.mod.LibCraftopia", BepInDependency.DependencyFlags.HardDependency)]
    public partial class PlayerSpawn : BaseUnityPlugin
    {
        void Start()
        {
            // Runs setup as an initialize loader registered under key 50.
            SingletonMonoBehaviour<LoadingManager>.Inst.InitializeLoaders.Add(50, setup);
        }

        System.Collections.IEnumerator setup(bool needStabilization)
        {
            string assemblyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The bundle file sits beside the plugin assembly.
            var op = AssetBundle.LoadFromFileAsync(Path.Combine(assemblyFolder, "spawnflag"));
            // Polls every 0.1 seconds so the coroutine yields instead of blocking while the bundle
            // loads.
            while (!op.isDone)
            {
                yield return new WaitForSeconds(0.1f);
            }
            var ab = op.assetBundle;
            var familyRegistry = SingletonMonoBehaviour<RegistryManager>.Inst.GetRegistry<ItemFamily>();
            // The family is registered first because the item needs the family's Id.
            ItemFamily spawnFlagFamily = createSpawnFlagFamily(familyRegistry);
            var registry = SingletonMonoBehaviour<RegistryManager>.Inst.GetRegistry<Item>();
            createSpawnFlag(ab, registry, spawnFlagFamily);
        }

        private ItemFamily createSpawnFlagFamily(Registry<ItemFamily> registry)
        {
            ItemFamily spawnFlagFamily = new ItemFamily();
            registry.Register("net.beldatra.SpawnFlag", spawnFlagFamily);

            TermData termData = SingletonMonoBehaviour<LocalizationHelper>.Inst.AddItemFamily(spawnFlagFamily.Id);
            termData.Languages[SingletonMonoBehaviour<LocalizationHelper>.Inst.EnglishIndex] = "Spawn Flag";
            termData.Languages[SingletonMonoBehaviour<LocalizationHelper>.Inst.JapaneseIndex] = "スポーンフラッグ";
            // Both Chinese entries reuse the English name.
            termData.Languages[SingletonMonoBehaviour<LocalizationHelper>.Inst.ChineseSimplifiedIndex] = "Spawn Flag";
            termData.Languages[SingletonMonoBehaviour<LocalizationHelper>.Inst.ChineseTraditionalIndex] = "Spawn Flag";
            return spawnFlagFamily;
        }

        private void createSpawnFlag(AssetBundle ab, Registry<Item> registry, ItemFamily spawnFlagFamily)
        {
            Item spawnFlag = new Item();
            spawnFlag.FamilyId = spawnFlagFamily.Id;
            spawnFlag.Model = ab.LoadAsset<GameObject>("SpawnFlag");
            registry.Register("net.beldatra.SpawnFlag", spawnFlag);
            // The handler is built after Register and takes the Id the item holds at that point.
            spawnFlag.PutHandler = new SpawnFlagPutHandler(spawnFlag.Id);
        }
    }
}
