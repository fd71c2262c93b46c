// Stand-in for Kerbal Space Program, not the game: only the members that ModuleFueldump calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Vessel
{
	public List<Part> parts = new List<Part>();
}

public class PartResource
{
	public string resourceName;
	public double amount;
}

public class Part : MonoBehaviour
{
	public Vessel vessel;
	public double temperature;
	public bool staged; //set by staging, cleared by deactivate()
	public List<PartResource> Resources = new List<PartResource>();
	public List<Component> model = new List<Component>();
	public List<PartModule> Modules = new List<PartModule>();

	public void deactivate(){
		staged = false;
	}

	public IEnumerable<T> FindModelComponents<T>() where T : Component {
		return model.OfType<T>();
	}

	public void Update(){ //the game's frame of this part
		if (enabled && staged) {
			foreach (PartModule m in Modules) m.OnUpdate();
		}
	}
}

public class PartModule : MonoBehaviour
{
	public Part part;
	public Vessel vessel => part.vessel;
	public virtual void OnLoad(ConfigNode node){}
	public virtual void OnUpdate(){}
}

public class ConfigNode : Dictionary<string, string>
{
	public string GetValue(string name){
		string value;
		TryGetValue(name, out value);
		return value;
	}
}

public class KSPParticleEmitter : MonoBehaviour
{
	public bool emit;
}

public class KSPActionParam {}

/// <summary>
/// Only Editor here; KSP's UI_Scene also has None, Flight and All.
/// </summary>
public enum UI_Scene { Editor }

public class KSPField : Attribute
{
	public bool guiActive, guiActiveEditor, isPersistant;
	public string guiName, guiFormat, guiUnits;
}

public class UI_FloatRange : Attribute
{
	public UI_Scene affectSymCounterparts, scene;
	public bool controlEnabled;
	public float maxValue, minValue;
}

public class KSPEvent : Attribute
{
	public bool active, externalToEVAOnly, guiActive, guiActiveEditor, guiActiveUncommand, guiActiveUnfocused;
	public string name, guiName;
}

public class KSPAction : Attribute
{
	public string guiName;
	public KSPAction(string guiName){
		this.guiName = guiName;
	}
}
