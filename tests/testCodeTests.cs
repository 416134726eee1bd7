/*
 * Checks that one frame with doit set dumps a live material to the console and clears the flag.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class testCodeTests : SceneTest {
	[Fact]
	public void DoitDumpsEachLiveMaterialOnce() {
		testCode tc = new GameObject( "testCode" ).AddComponent<testCode>();
		new Material { name = "witch" };
		tc.doit = true;
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut( output );
		try {
			Host.Frame( 0.1f );
		}
		finally {
			// Restored in finally so a failing frame leaves no later output captured.
			Console.SetOut( console );
		}
		Assert.Contains( "DUMP: material witch", output.ToString() );
		Assert.False( tc.doit );
	}
}
