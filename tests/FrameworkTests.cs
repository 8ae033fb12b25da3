using UnityEngine;
using Xunit;

// buttons through the touch path, delayed calls by name, the int arrays GoSession saves.
public class FrameworkTests {
	// Hears what a button tells its delegate.
	class Listener : MonoBehaviour, aButtonDelegate {
		public string heard = "";
		public void DidPressButton(int index) { heard += "press " + index + " "; }
		public void DidReleaseButton(int index) { heard += "release " + index + " "; }
	}

	// An empty world on a fresh PlayerPrefs file, with the main camera, the ObjectController and
	// the touch controller as a scene holds them.
	static void World() {
		Play.EmptyWorld();
		Camera camera = Kit.Object("Main Camera", null, 0f, 0f).AddComponent<Camera>();
		camera.orthographicSize = 8f;
		camera.transform.position = new Vector3(0f, 0f, -10f);
		Kit.Object("Objects", null, 0f, 0f).AddComponent<ObjectController>();
		Kit.Object("Interface", null, 0f, 0f).AddComponent<anInterfaceController2>();
	}

	[Fact]
	public void TappedButtonReachesItsDelegateUnlessDisabledOrBlocked() {
		World();
		GameObject panel = Kit.Object("Panel", null, 0f, 0f);
		aMenu menu = panel.AddComponent<aMenu>();
		Listener listener = Kit.Object("Listener", null, 0f, 0f).AddComponent<Listener>();
		aButton2 button = Kit.Button("Ok", panel, 1f, -2f, 7, listener);

		Commands.Execute("tap 1 -2");
		Assert.Equal("press 7 release 7 ", listener.heard);

		listener.heard = "";
		button.Disable();
		Commands.Execute("tap 1 -2");
		Assert.Equal("", listener.heard);

		button.Enable();
		menu.BlockInput();
		Commands.Execute("tap 1 -2");
		Assert.Equal("", listener.heard);

		// The menu's delayed "AllowInput" lets the button in again.
		ObjectController.Default.CallBack(panel, "AllowInput", 1f);
		Commands.Execute("wait 1");
		Commands.Execute("tap 1 -2");
		Assert.Equal("press 7 release 7 ", listener.heard);
	}

	[Fact]
	public void DelayedCallArrivesOnTimeWithAndWithoutItsArgument() {
		World();
		// BlinkScript switches its target off after delay, on again after offTime, by delayed calls.
		GameObject blinker = Kit.Object("Blinker", null, 0f, 0f);
		blinker.SetActive(false);
		BlinkScript blink = blinker.AddComponent<BlinkScript>();
		blink.target = Kit.Object("Light", null, 0f, 0f).transform;
		blink.delay = 1f;
		blink.offTime = 0.5f;
		blink.onTime = 5f;
		blinker.SetActive(true);

		EngineHost.Run(0.95f);
		Assert.True(blink.target.gameObject.activeSelf);
		EngineHost.Run(0.1f);
		Assert.False(blink.target.gameObject.activeSelf);
		EngineHost.Run(0.5f);
		Assert.True(blink.target.gameObject.activeSelf);

		// aMenu.AllowInput(bool) with its argument: false leaves the buttons blocked.
		GameObject panel = Kit.Object("Panel", null, 0f, 0f);
		aMenu menu = panel.AddComponent<aMenu>();
		aButton2 button = Kit.Button("Ok", panel, 0f, 0f, 0, null);
		menu.BlockInput();
		ObjectController.Default.CallBack(panel, "AllowInput", false, 0.5f);
		EngineHost.Run(0.45f);
		Assert.False(menu.AllowsInput);
		EngineHost.Run(0.1f);
		Assert.True(menu.AllowsInput);
		Assert.False(button.allowInput);

		// Delay 0 arrives on the next frame.
		ObjectController.Default.CallBack(blinker, "BlinkOff", 0f);
		EngineHost.Step();
		Assert.False(blink.target.gameObject.activeSelf);
	}

	[Fact]
	public void SavedIntArrayReadsBackAndDamagedTextGivesZeros() {
		World();
		GoSession first = Kit.Object("Go", null, 0f, 0f).AddComponent<GoSession>();
		first.SetStatus(3, 2);
		first.SetStatus(249, 1);

		GoSession second = Kit.Object("Go2", null, 0f, 0f).AddComponent<GoSession>();
		Assert.Equal(first.levelStatus, second.levelStatus);
		Assert.Equal(2, second.levelStatus[3]);
		Assert.Equal(1, second.levelStatus[25]);

		PlayerPrefs.SetString("SessionInfo", "{4,x7,");
		second.LoadInfo();
		Assert.Equal(250, second.levelStatus.Length);
		Assert.Equal(4, second.levelStatus[0]);
		Assert.Equal(0, second.levelStatus[1]);
		Assert.Equal(0, second.levelStatus[25]);
	}
}
