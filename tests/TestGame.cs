using System;
using System.IO;
using main;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary> Each test gets its own data folder; a restart is a fresh AppData on the same folder. </summary>
static class TestGame
{
	public static string NewDataDir()
	{
		string dir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		return dir;
	}

	public static AppData Restart()
	{
		AppData.instance_ = null;
		AppData apdat = AppData.GetInstance();
		apdat.frmGame_ = new form.GameForm();
		return apdat;
	}

	/// <summary> A new game in a new data folder, the clock at opening time; no plan brings its guest unless plans. </summary>
	public static AppData NewGame(bool plans = false)
	{
		NewDataDir();
		AppData apdat = Restart();
		apdat.NewGame(0, "Test Diner");
		apdat.save_.ints[AppData.SAVEI_TIME] = form.GameForm.OPEN_FRAME;
		foreach (data.ManagePlan p in apdat.mplan_)
		{
			if (!plans && p.state_ == data.ManagePlan.STATE_PROGRESS) p.ChangeState(data.ManagePlan.STATE_DONE);
		}
		return apdat;
	}
}
