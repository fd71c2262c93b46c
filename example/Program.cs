// Plays the game's part: builds the vessel, loads and stages the nozzle, clicks, runs frames, shows the window.
using System.Reflection;
using fenroRo;

public static class Program
{
	/// <summary>
	/// parts[0] is the nozzle with the module and the emitters "emit" and "burn"; each amount adds
	/// one tank part with a single LiquidFuel resource, in argument order.
	/// </summary>
	public static ModuleFueldump Build(string nozzleSize, params double[] tanks){
		Vessel vessel = new Vessel();
		Part nozzle = new Part { vessel = vessel };
		nozzle.model.Add(new KSPParticleEmitter { name = "emit" });
		nozzle.model.Add(new KSPParticleEmitter { name = "burn" });
		ModuleFueldump module = new ModuleFueldump { part = nozzle };
		nozzle.Modules.Add(module);
		vessel.parts.Add(nozzle);
		foreach (double amount in tanks) {
			Part tank = new Part { vessel = vessel };
			tank.Resources.Add(new PartResource { resourceName = "LiquidFuel", amount = amount });
			vessel.parts.Add(tank);
		}
		// OnLoad clears the staged flag and disables the part, so staging must come after it or it
		// would be undone.
		module.OnLoad(new ConfigNode { ["nozzleSize"] = nozzleSize });
		nozzle.staged = true;
		Frame(module); //the game runs frames from the start, before any click
		return module;
	}

	/// <summary>
	/// The part's Update reaches the module's OnUpdate only while the part is enabled and staged,
	/// while module.Update runs every frame regardless.
	/// </summary>
	public static void Frame(ModuleFueldump module){
		module.part.Update();
		module.Update();
	}

	public static string Window(ModuleFueldump module){
		string window = "";
		// Lists every instance field, public or not, that is marked guiActive, formatting
		// IFormattable values with guiFormat and printing others as they are.
		foreach (FieldInfo f in typeof(ModuleFueldump).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
			KSPField k = f.GetCustomAttribute<KSPField>();
			object value = f.GetValue(module);
			if (k != null && k.guiActive) window += "  " + k.guiName + ": " + ((value as IFormattable)?.ToString(k.guiFormat, null) ?? value) + k.guiUnits + "\n";
		}
		return window + "  Emitting: " + string.Join(", ", module.part.FindModelComponents<KSPParticleEmitter>().Where(e => e.emit).Select(e => e.name));
	}

	public static void Main(string[] args){
		// Defaults are nozzle size "2" and tanks of 10 and 4; any further arguments go through
		// double.Parse.
		ModuleFueldump m = Build(args.Length > 0 ? args[0] : "2", args.Length > 1 ? args.Skip(1).Select(double.Parse).ToArray() : new double[] { 10, 4 });
		Console.WriteLine("Loaded and staged\n" + Window(m));
		Step(m, "Toggle Nozzle", m.toggleNozzle);
		Step(m, "Heat Up Nozzle", () => m.heatAction(null));
		Step(m, "Close Nozzle", () => m.closeAction(null));
		Step(m, "Open Nozzle", () => m.openAction(null));
		Step(m, "Toggle Nozzle action", () => m.toggleAction(null));
		Step(m, "Toggle Nozzle action", () => m.toggleAction(null));
		// Stops early once the nozzle closes itself and the part is disabled, or after 100 frames.
		for (int i = 0; i < 100 && m.part.enabled; i++) Step(m, "Frame", () => {});
	}

	static void Step(ModuleFueldump m, string name, Action click){
		click();
		Frame(m);
		Console.WriteLine(name + "\n" + Window(m));
	}
}
