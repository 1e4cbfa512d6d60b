using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the number shown in the Text on this object from a start to a finish value over a given
/// time, keeping the text around the number ("x 12", "250 m"), then fires the counter finished
/// event with counterType.
/// </summary>
public class Counter : MonoBehaviour {
	public Enums.Counters counterType;

	private Text counterText;
	private string prefix = "";
	private string suffix = "";

	private int startValue;
	private int finishValue;
	private float duration;
	private float elapsed;
	private bool useSound;
	private bool counting;
	private int shownValue;

	public void startCounter (int start, int finish, float seconds, bool useSound) {
		if (counterText == null) {
			counterText = GetComponent<Text> ();
		}
		readLabelFormat (counterText.text);

		this.startValue = start;
		this.finishValue = finish;
		this.duration = seconds;
		this.useSound = useSound;
		this.elapsed = 0f;
		this.counting = true;

		showValue (start);

		if (seconds <= 0f) {
			finishCounting ();
		}
	}

	void Update () {
		if (!counting) {
			return;
		}

		elapsed += Time.deltaTime;
		if (elapsed >= duration) {
			finishCounting ();
			return;
		}

		int value = startValue + (int)((finishValue - startValue) * (elapsed / duration));
		if (value != shownValue) {
			showValue (value);
			playSound ();
		}
	}

	private void finishCounting () {
		counting = false;
		showValue (finishValue);
		playSound ();
		Debug.Log ("Counter finished: " + counterType + " at " + finishValue);
		GUIEventsManager.FireCounterFinishedEvent (counterType);
	}

	private void showValue (int value) {
		shownValue = value;
		counterText.text = prefix + value + suffix;
	}

	private void playSound () {
		if (useSound) {
			SoundManager.getInstance ().PlaySound (SoundManager.getInstance ().coins);
		}
	}

	/// <summary>
	/// The text before the first number (with its minus sign) is the prefix and the text after it
	/// the suffix. A text without a number gives neither, so only the number is shown.
	/// </summary>
	private void readLabelFormat (string label) {
		prefix = "";
		suffix = "";
		if (label == null) {
			return;
		}

		int numberStart = -1;
		for (int i = 0; i < label.Length; i++) {
			if (char.IsDigit (label [i])) {
				numberStart = i;
				break;
			}
		}
		if (numberStart < 0) {
			return;
		}

		int numberEnd = numberStart;
		while (numberEnd < label.Length && char.IsDigit (label [numberEnd])) {
			numberEnd++;
		}
		if (numberStart > 0 && label [numberStart - 1] == '-') {
			numberStart--;
		}

		prefix = label.Substring (0, numberStart);
		suffix = label.Substring (numberEnd);
	}
}
