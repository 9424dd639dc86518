// Stand-in for the game Craftopia (Oc) and its I2 localization.
using System;
using System.Collections.Generic;
using Oc.Item;
using UnityEngine;

namespace Oc
{
    public class SingletonMonoBehaviour<T> : MonoBehaviour where T : new() { public static T Inst { get; set; } = new T(); }

    public class OcPlStartPoint { public Transform[] _StartPoint; }

    public class OcPlMaster : SingletonMonoBehaviour<OcPlMaster>
    {
        public int CurrentDungeonId = -1;
        public OcPlStartPoint _PlStartPoint = new();
        public void respawn() => Console.WriteLine("respawn");
    }

    public class OcUI_SpeechBubbleHandler { public void PopMessage(OcPlMaster player, string message) => Console.WriteLine(message); }

    public class OcPlEquip : MonoBehaviour { public ItemData Item; }

    public class OcInstallObjMng { public List<OcPlEquip> _PlEquipBuff = new(); }

    public class OcNetMng { public int NetPlId_Master = 1; }

    public class OcGameSceneTransformManager { public bool IsLoading; }
}

namespace Oc.Item { public class ItemData { public int Id; } }
namespace Oc.Item.Building { class Empty { } }
namespace Oc.Item.Weapon { class Empty { } }
namespace Oc.Crafting { class Empty { } }
namespace Oc.Effect { class Empty { } }

namespace I2.Loc { public class TermData { public string[] Languages; } }
