/*
 * Draws an immediate-mode GUI panel that sets plain values next to their SecureInt, SecureFloat
 * and SecureString counterparts, and PlayerPrefs next to SecurePrefs. Each OnGUI pass draws one
 * section per pair: a label with the current value and a button that changes it. Each pair changes
 * by the same step, so the paired readouts can be checked against each other.
 */
using UnityEngine;

public class Test : MonoBehaviour {

    private int unSecuredInteger = 500;
    /// <summary>
    /// Assigning literals directly means each secure type accepts an implicit conversion from its
    /// plain type; the labels below cast back with (int), (float) and (string).
    /// </summary>
    private SecureInt securedInteger = 600;
    private float unSecuredFloat = 1.5f;
    private SecureFloat securedFloat = 2.5f;
    private string unSecuredString = "unsecuredString";
    private SecureString securedString = "secureString";

    /// <summary>
    /// Unity calls OnGUI several times per frame for layout and repaint, but GUILayout.Button
    /// returns true only on the event carrying the click, so each click changes a value once.
    /// </summary>
    void OnGUI() {
        GUILayout.Space(32f);

        TestSecureInt();

        TestSecureFloat();

        TestSecureString();

        TestSecurePrefs();
    }

    private void TestSecureInt() {
        GUILayout.Label("unSecuredInteger: " + unSecuredInteger);
        if (GUILayout.Button("unSecuredInteger++")) {
            ++unSecuredInteger;
        }

        GUILayout.Space(16f);

        GUILayout.Label("securedInteger: " + (int)securedInteger);
        if (GUILayout.Button("securedInteger++")) {
            ++securedInteger;
        }

        GUILayout.Space(32f);
    }

    private void TestSecureFloat() {
        GUILayout.Label("unSecuredFloat: " + unSecuredFloat);
        if (GUILayout.Button("unSecuredFloat++")) {
            // Both floats step by 0.1f, so starting at 1.5 and 2.5 the two labels stay 1.0 apart
            // after the same number of clicks.
            unSecuredFloat += 0.1f;
        }

        GUILayout.Space(16f);

        GUILayout.Label("securedFloat: " + (float)securedFloat);
        if (GUILayout.Button("securedFloat++")) {
            securedFloat += 0.1f;
        }

        GUILayout.Space(32f);
    }

    private void TestSecureString() {
        GUILayout.Label("unSecuredString: " + unSecuredString);
        if (GUILayout.Button("unSecuredString++")) {
            // Each click appends one character, so after three clicks the label reads
            // "unsecuredString111".
            unSecuredString += "1";
        }

        GUILayout.Space(16f);

        GUILayout.Label("securedString: " + (string)securedString);
        if (GUILayout.Button("securedString++")) {
            securedString += "1";
        }

        GUILayout.Space(32f);
    }

    private void TestSecurePrefs() {
        // A missing key returns PlayerPrefs' default, so the first click stores a single "+".
        string prefsString = PlayerPrefs.GetString("unSecuredPrefsString");
        GUILayout.Label("unSecuredPrefsString: " + prefsString);
        if (GUILayout.Button("unSecuredPrefsString++")) {
            prefsString += "+";
            // Written back under the same key, so the next OnGUI pass reads the longer string and
            // the label grows by one "+" per click.
            PlayerPrefs.SetString("unSecuredPrefsString", prefsString);
        }

        GUILayout.Space(16f);

        // Same read, append and write cycle, routed through SecurePrefs; how the value is stored
        // is up to that class.
        string securedPrefsString = SecurePrefs.GetString("securedPrefsString");
        GUILayout.Label("securedPrefsString: " + securedPrefsString);
        if (GUILayout.Button("securedPrefsString++")) {
            securedPrefsString += "+";
            SecurePrefs.SetString("securedPrefsString", securedPrefsString);
        }

        GUILayout.Space(32f);
    }
}
