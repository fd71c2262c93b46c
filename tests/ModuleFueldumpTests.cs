// One test for each job in shared/jobs.md, on the example's vessel and frames, then the rules the jobs rest on.
using fenroRo;
using UnityEngine;
using Xunit;

public class ModuleFueldumpTests
{
	[Fact]
	public void LoadReadsTheSizeClosesAndDeactivatesTheNozzleAndTurnsTheEmittersOff(){
		ModuleFueldump m = Program.Build("2", 10);
		// Build has already loaded once, so the emitters and the part are switched on here to see
		// the second OnLoad undo them.
		foreach (KSPParticleEmitter e in m.part.model) e.emit = true;
		m.part.enabled = true;
		m.OnLoad(new ConfigNode { ["nozzleSize"] = "0.5" });
		Assert.Equal(0.5f, m.nozzleSize);
		Assert.False(m.part.enabled);
		Assert.False(m.part.staged);
		Assert.EndsWith("Emitting: ", Program.Window(m));
	}

	[Fact]
	public void NozzleSizeFromTheFirstArgumentSetsHowFastFuelIsDumped(){
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		// Build's frame dumps nothing because OnLoad left the part disabled; after the toggle, one
		// 1 s frame at 0.5 cm² takes the tank from 10 to 9.5.
		Program.Main(new[] { "0.5", "10" });
		Assert.Contains("Toggle Nozzle\n  Status: Opend\n  Fuel Amount: 9.5 ℓ\n  Nozzle Size: 0.5 cm²", output.ToString());
	}

	[Fact]
	public void ToggleOpenAndCloseTheNozzle(){
		ModuleFueldump m = Program.Build("2", 10);
		m.toggleNozzle();
		Assert.True(m.part.enabled);
		m.toggleAction(null);
		Assert.False(m.part.enabled);
		m.openAction(null);
		Assert.True(m.part.enabled);
		m.closeAction(null);
		Assert.False(m.part.enabled);
	}

	[Fact]
	public void HeatUpNozzleShowsFlameAndTempWarning(){
		ModuleFueldump m = Program.Build("2", 10);
		m.toggleNozzle();
		m.heatAction(null);
		Program.Frame(m);
		Assert.Equal(500, m.part.temperature);
		Assert.Contains("Status: Opend TEMP WARNING!!\n", Program.Window(m));
		Assert.EndsWith("Emitting: burn", Program.Window(m));
	}

	[Fact]
	public void DumpsNozzleSizeSharedOverTanksNeverBelowZeroAndNothingWhileClosed(){
		ModuleFueldump m = Program.Build("3", 10, 0.4, 0);
		m.toggleNozzle();
		// 3 cm² over 0.5 s dumps 1.5 ℓ, split over three tanks as 0.5 each: 10 becomes 9.5, 0.4
		// stops at 0 and 0 stays 0.
		Time.deltaTime = 0.5f;
		Program.Frame(m);
		// deltaTime is static, so it goes back to 1 before the closed frame, which dumps nothing.
		Time.deltaTime = 1;
		m.closeAction(null);
		Program.Frame(m);
		Assert.Equal(new[] { 9.5, 0, 0 }, m.vessel.parts.Skip(1).Select(p => p.Resources[0].amount));
	}

	[Fact]
	public void ShowsStatusFuelTanksAndSmokeEachFrame(){
		// This part has no vessel, as in the editor, and the test only checks that Update returns
		// without throwing.
		new ModuleFueldump { part = new Part() }.Update(); //in the editor
		ModuleFueldump m = Program.Build("2", 10, 4);
		m.part.temperature = 399;
		Assert.Equal("  Status: Closed\n  Fuel Amount: 14.0 ℓ\n  Nozzle Size: 2.0 cm²\n  Tanks found: 2\n  Emitting: ", Program.Window(m));
		m.toggleNozzle();
		Program.Frame(m);
		// One open 1 s frame at 2 cm² takes 1 ℓ from each tank, so the total goes from 14 to 12.
		Assert.Equal("  Status: Opend\n  Fuel Amount: 12.0 ℓ\n  Nozzle Size: 2.0 cm²\n  Tanks found: 2\n  Emitting: emit", Program.Window(m));
	}

	[Fact]
	public void NozzleClosesItselfWithTankEmptyWhenTheFuelIsGone(){
		ModuleFueldump m = Program.Build("2", 1);
		m.toggleNozzle();
		// One frame at 2 cm² would take 2 ℓ from a 1 ℓ tank, which empties it.
		Program.Frame(m);
		Assert.False(m.part.enabled);
		Assert.Contains("Status: TANK EMPTY\n", Program.Window(m));
		Assert.EndsWith("Emitting: ", Program.Window(m));
	}
}
