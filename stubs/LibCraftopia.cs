// Stand-in for the modding library LibCraftopia: loading, registries and localization in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using LibCraftopia.Registry;
using Oc;
using UnityEngine;

namespace LibCraftopia.Loading
{
    public class LoadingManager
    {
        public SortedList<int, Func<bool, IEnumerator>> InitializeLoaders = new();

        public void RunInitializeLoaders() { foreach (var loader in InitializeLoaders.Values) for (var routine = loader(false); routine.MoveNext();) { } }
    }
}

namespace LibCraftopia.Registry
{
    public class RegistryEntry { public int Id; }

    public class Registry<T> : Dictionary<string, T> where T : RegistryEntry
    {
        public void Register(string key, T value) { value.Id = Count + 1; Add(key, value); }
    }

    public class RegistryManager
    {
        private Dictionary<Type, object> registries = new();
        public Registry<T> GetRegistry<T>() where T : RegistryEntry => (Registry<T>)(registries.TryGetValue(typeof(T), out var r) ? r : registries[typeof(T)] = new Registry<T>());
    }
}

namespace LibCraftopia.Item
{
    public interface IItemPutHandler { bool IsPuttable(); void OnPut(OcPlEquip equip); void OnKilled(OcPlEquip equip); }

    public class ItemFamily : RegistryEntry { }

    public class Item : RegistryEntry { public int FamilyId; public GameObject Model; public IItemPutHandler PutHandler; }
}

namespace LibCraftopia.Helper
{
    public class LocalizationHelper
    {
        public int EnglishIndex = 0, JapaneseIndex = 1, ChineseSimplifiedIndex = 2, ChineseTraditionalIndex = 3;
        public Dictionary<int, TermData> ItemFamilyTerms = new();
        public TermData AddItemFamily(int id) => ItemFamilyTerms[id] = new TermData { Languages = new string[4] };
    }
}

namespace LibCraftopia.Resource { class Empty { } }
namespace LibCraftopia.Scene { class Empty { } }
namespace LibCraftopia.Building { class Empty { } }
namespace LibCraftopia.Craft { class Empty { } }
namespace LibCraftopia.Action.Building { class Empty { } }
namespace LibCraftopia.UI.Inventory { class Empty { } }
namespace LibCraftopia.Placement { class Empty { } }
