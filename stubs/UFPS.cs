// Stand-in for UFPS: the player's camera, controller, event handler and inventory, and touch look.
using System;
using System.Collections.Generic;
using UnityEngine;

public class vp_FPCamera : MonoBehaviour { }

public class vp_FPController : MonoBehaviour {
	public bool canMove = true;
	public void Stop () { canMove = false; }
	public void Activate () { canMove = true; }
}

public class vp_Value<V> {
	public Func<V> Get;
	public Action<V> Set;
	public vp_Value (V value) {
		Get = () => value;
		Set = v => value = v;
	}
}

public class vp_Message<V> {
	public Action<V> Send;
	public vp_Message (Action<V> send) { Send = send; }
}

public class vp_Activity {
	public bool Active;
	public object Argument;
	/// <summary>
	/// This stub always starts the activity and returns true; UFPS first checks the activity's
	/// start conditions and may refuse.
	/// </summary>
	public bool TryStart<T> (T argument) { Active = true; Argument = argument; return true; }
	public bool TryStop () { Active = false; return true; }
}

public class vp_FPPlayerEventHandler : MonoBehaviour {
	public vp_Value<float> Health = new vp_Value<float>(1);
	public vp_Value<bool> InputAllowGameplay = new vp_Value<bool>(true);
	public vp_Value<bool> Pause = new vp_Value<bool>(false);
	public vp_Value<Vector3> Position = new vp_Value<Vector3>(Vector3.zero);
	public vp_Value<Vector3> Rotation = new vp_Value<Vector3>(Vector3.zero);
	public vp_Message<string> HUDText = new vp_Message<string>(text => Console.WriteLine("player HUD: " + text));
	public vp_Message<float> CameraBombShake = new vp_Message<float>(force => Console.WriteLine("camera shake: " + force));
	public vp_Activity Attack = new vp_Activity();
	public vp_Activity SetWeapon = new vp_Activity();
	void Awake () {
		Position.Get = () => transform.position;
		Position.Set = v => transform.position = v;
		Rotation.Set = v => transform.rotation = Quaternion.Euler(v);
	}
}

public class vp_ItemType : UnityEngine.Object { }
public class vp_UnitType : vp_ItemType { }
public class vp_UnitBankInstance {
	public vp_UnitType UnitType;
	public int Count;
}

public class vp_Inventory : MonoBehaviour {
	public class ItemCap { public vp_ItemType Type; }
	public List<vp_UnitBankInstance> InternalUnitBanks = new List<vp_UnitBankInstance>();
	public List<ItemCap> m_ItemCapInstances = new List<ItemCap>();
	public List<vp_ItemType> ItemInstances = new List<vp_ItemType>();
	/// <summary>
	/// This stub adds any amount and returns true, with none of the capacity checks that UFPS
	/// makes.
	/// </summary>
	public bool TryGiveUnits (vp_UnitBankInstance bank, int amount) { bank.Count += amount; return true; }
	public bool TryGiveItem (vp_ItemType type, int id) { ItemInstances.Add(type); return true; }
}
public class vp_PlayerInventory : vp_Inventory { }

public static class vp_Utility {
	public static UnityEngine.Object Instantiate (UnityEngine.Object original, Vector3 position, Quaternion rotation) {
		return UnityEngine.Object.Instantiate(original, position, rotation);
	}
}

public class vp_DamageInfo {
	public float Damage;
	public vp_DamageInfo (float damage) { Damage = damage; }
}

public class vp_UITouchLook : MonoBehaviour { public Vector2 RotationSensitivity; }
