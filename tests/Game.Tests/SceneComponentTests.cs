/*
 * Most tests run the game in a separate process through Play.Run with a semicolon-separated
 * command script, then read one command's printout with Play.Step, where index 0 is the start and
 * index n is the n-th command. The last test also drives the menu in this process through
 * Play.Menu and Engine.Step.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SceneComponentTests
{
	/// <summary>
	/// Returns "" when the wheel is absent, so comparing two results compares only that wheel's
	/// rotation.
	/// </summary>
	static string Wheels (string shown, string wheel)
	{
		return Regex.Match (shown, "child " + wheel + ": rotation \\([^)]*\\)").Value;
	}

	[Fact]
	public void CombineChildrenWithTwoMaterialsMakesACombinedMeshPerMaterial ()
	{
		string output = Play.Run ("tap StartButton; tap Level1; wait 0.1; show Houses; show House1; show Combined mesh");
		// Step 4 is "show Houses", step 5 "show House1" and step 6 "show Combined mesh".
		Assert.Equal (2, Regex.Matches (Play.Step (output, 4), "child Combined mesh").Count);
		Assert.Contains ("MeshRenderer (disabled, materials: wall, roof)", Play.Step (output, 5));
		// Two houses split walls from roofs; the shed's one submesh serves both materials.
		Assert.Matches ("MeshFilter \\(24 vertices, 20 triangles\\)\\s+MeshRenderer \\(enabled, materials: roof\\)|MeshFilter \\(24 vertices, 28 triangles\\)\\s+MeshRenderer \\(enabled, materials: wall\\)", Play.Step (output, 6));
	}

	[Fact]
	public void CombineChildrenWithOneMaterialPutsTheMeshOnTheGroup ()
	{
		string output = Play.Run ("tap StartButton; tap Level1; wait 0.1; show Trees; show Tree1");
		// Step 4 is "show Trees": the single-material group holds the mesh itself.
		Assert.Contains ("MeshFilter (16 vertices, 24 triangles)", Play.Step (output, 4));
		Assert.Contains ("MeshRenderer (enabled, materials: leaves)", Play.Step (output, 4));
		Assert.DoesNotContain ("Combined mesh", Play.Step (output, 4));
		Assert.Contains ("MeshRenderer (disabled, materials: leaves)", Play.Step (output, 5));
	}

	[Fact]
	public void XScaleModifayerFitsTheButtonToItsShareOfTheScreenWidth ()
	{
		Assert.Contains ("StartButton: position (990, 6, 0), rotation (0, 0, 0), scale (6.67, 3.33, 1.67)", Play.Run ("wait 1; show StartButton"));
	}

	[Fact]
	public void CarWheelsTurnWhileTheCarMovesAndStopWithIt ()
	{
		// Shows land at steps 4, 6, 8 and 10, about 5.5, 6, 9 and 10 seconds in; the first pair
		// should differ, the last should match once the car has stopped.
		string output = Play.Run ("tap StartButton; tap Level1; wait 5.5; show carr1; wait 0.5; show carr1; wait 3; show carr1; wait 1; show carr1");
		Assert.NotEqual (Wheels (Play.Step (output, 4), "wheel_front"), Wheels (Play.Step (output, 6), "wheel_front"));
		Assert.Equal (Wheels (Play.Step (output, 8), "wheel_back"), Wheels (Play.Step (output, 10), "wheel_back"));
	}

	[Fact]
	public void TrainWheelsTurnAsTheTrainGoes ()
	{
		string output = Play.Run ("tap StartButton; tap Level1; wait 6; show DupTrain_left; wait 0.1; show DupTrain_left");
		string before = Wheels (Play.Step (output, 4), "wheel0");
		// Guards against the next assertion passing by comparing two empty matches.
		Assert.NotEqual ("", before);
		Assert.NotEqual (before, Wheels (Play.Step (output, 6), "wheel0"));
	}

	[Fact]
	public void MoveTheTrainMovesTheMenuSceneryTrainTenUnitsASecond ()
	{
		string output = Play.Run ("show SceneryTrain; wait 1; show SceneryTrain");
		Assert.Contains ("SceneryTrain: position (0.33, 2, 400)", Play.Step (output, 1));
		Assert.Contains ("SceneryTrain: position (10.33, 2, 400)", Play.Step (output, 3));

		// Turned the other way, it goes the way it faces.
		Play.Menu ();
		Transform train = GameObject.Find ("SceneryTrain").transform;
		train.eulerAngles = new Vector3 (0, 180, 0);
		float x = train.position.x;
		for (int i = 0; i < 30; i++)
			Engine.Step ();
		// With 10 units a second expected, the 30 steps must amount to one second; the check is to
		// 2 decimal places.
		Assert.Equal (x - 10, train.position.x, 2);
	}
}
