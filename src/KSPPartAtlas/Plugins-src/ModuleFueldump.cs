using System;
using UnityEngine;


namespace fenroRo
{ //Must have different namespace name than any other part module clase name
    public class ModuleFueldump : PartModule
    {
        //Everything tagged with KSPField will be listed in the right clicr gui window and the part action window
	    //They are automatically saved and loaded with the savegame.

	    #region KSPFields
	    [KSPField(guiActive = true,guiActiveEditor=false, guiName = "Status",isPersistant=true)]private string status;
	    [KSPField(guiActive = true, guiActiveEditor=false, guiFormat = "F1", guiName = "Fuel Amount", guiUnits = " ℓ",isPersistant=true)]private double fuel;
	    [KSPField(guiActive = true, guiActiveEditor=true, guiFormat = "F1", guiName = "Nozzle Size", guiUnits = " cm²", isPersistant = true),UI_FloatRange(affectSymCounterparts = UI_Scene.Editor, controlEnabled = true, maxValue = 10f, minValue = 0.1f, scene = UI_Scene.Editor)]public float nozzleSize;
	    [KSPField(guiActive=true,guiActiveEditor=false,guiFormat="F0",guiName="Tanks found",isPersistant=true)]public int tanks;
	    #endregion

	    #region KSPEvents
	    //KSPEvents will be listed in the events window
	    //KSPEvents which should be activated ether in the editor or in the normal scene need the attributes guiActive and guiActive editor. If no attributes are given the extEvent will be hidden
	    //extEvents which should be on focus based, e.g. a contextual door button, need the attribute guiActiveUnfocused=true and UnfocusedRange=x, where x is the max distance away from the door the button will still be visible
	    [KSPEvent(active = true, externalToEVAOnly = false, guiActive = true, guiActiveEditor = false, guiActiveUncommand = false, guiActiveUnfocused = false, name = "toggleNozzle", guiName = "Toggle Nozzle")]public void toggleNozzle(){
		    part.enabled =!part.enabled;
	    }

	    #endregion

	    KSPParticleEmitter smoke;
	    KSPParticleEmitter flame;


	    #region KSPActions
	    //KSPActions will be available in the part action window
	    [KSPAction("Toggle Nozzle")]
	    public void toggleAction(KSPActionParam ap)
	    {
		    toggleNozzle();
	    }

	    [KSPAction("Open Nozzle")]
	    public void openAction(KSPActionParam ap)
	    {
		    part.enabled = true;
	    }

	    [KSPAction("Close Nozzle")]
	    	public void closeAction (KSPActionParam ap)
	    	{
	    	part.enabled = false;
	    	}

	    [KSPAction("Heat Up Nozzle")]
	    	public void heatAction (KSPActionParam ap){
	    	part.temperature = 500;
	    	}

	    #endregion


	    #region PartMethods
	    //The following methods are played around with by KSP. If necessary they can be overwritten and modified.
	    public override void OnLoad(ConfigNode node){ //called when the part is loaded from a savegame
		    nozzleSize = float.Parse (node.GetValue("nozzleSize"));
		    // A loaded nozzle always starts closed, whatever state was saved.
		    part.enabled = false;
		    part.deactivate();
		    // statusDisplay uses smoke and flame, so the emitters must be found here first.
		    initializeFX();
		    base.OnLoad (node);
	    }

	    public override void OnUpdate (){ //called every update
		    consumeFuel();
		    base.OnUpdate();
		    }

	    public void Update(){ //called every update
		    if (vessel == null) return; //no vessel in the editor
		    EstimateFuel();
		    statusDisplay();
	    }

	    #endregion

	    #region Template Methods

	    public void statusDisplay (){
		    try {
			    if (part.enabled) {
				    smoke.emit = true;
				    // At 400 or more the flame replaces the smoke.
				    if (part.temperature >= 400) {
					    flame.emit = true;
					    smoke.emit = false;
				    } else {
					    flame.emit = false;
				    }
			    } else {
				    smoke.emit = false;
				    flame.emit = false;
			    }

			    if (fuel == 0) {
				    status = "TANK EMPTY";
			    } else {
				    status = (part.enabled ? "Opend" : "Closed");
			    }

			    // Temperatures of 400 or more add the warning. heatAction's 500 always crosses
			    // this threshold.
			    if (!status.Contains ("TEMP") && part.temperature >= 400) {
				    status += " TEMP WARNING!!";
			    }
	    	} finally {
	    	}
	    }

	    public void consumeFuel(){
		    foreach(Part p in vessel.parts){
			    foreach(PartResource r in p.Resources){
				    if(r.resourceName == "LiquidFuel" && r.amount > 0){
					    // Each LiquidFuel resource loses nozzleSize / tanks per second, so the
					    // whole vessel drains nozzleSize per second. For example, nozzleSize 2
					    // with 4 tanks takes 0.5 from each, 2 in total.
					    r.amount -= (nozzleSize / tanks) * Time.deltaTime;
				    }if(r.amount<0){
					    r.amount =0;
				    }
			    }
		    }
	    }

	    public void EstimateFuel(){
		    double totalfuel = 0;
		    int numtanks = 0;
		    foreach(Part p in vessel.parts){
			    foreach(PartResource r in p.Resources){
				    if(r.resourceName =="LiquidFuel"){
					    // tanks counts LiquidFuel resource entries across every part, not parts
					    // that hold fuel.
					    totalfuel += r.amount;
					    numtanks ++;
				    }
			    }
		    }
		    fuel = totalfuel;
		    tanks = numtanks;
		    // An empty vessel closes the nozzle, and statusDisplay then switches both emitters
		    // off.
		    if(fuel <=0){part.enabled=false;}
	    }

	    public void initializeFX(){
			
		    // The model needs emitters named "emit" for smoke and "burn" for flame.
		    foreach(KSPParticleEmitter kspParticleEmitter in part.FindModelComponents<KSPParticleEmitter>()){ 
			    if(kspParticleEmitter.name == "emit")smoke = kspParticleEmitter;
			    if(kspParticleEmitter.name == "burn")flame = kspParticleEmitter;
			    }
		    smoke.emit=false;
		    flame.emit=false;
	    }
	    #endregion


    } 
}
