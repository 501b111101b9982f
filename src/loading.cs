/*
 * Start loads the game scene at once. DoLogo, FadeInSprite and FadeInTxt form a chain: a short
 * wait, a logo fade, a text fade, then loading.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class loading : MonoBehaviour {
    public SpriteRenderer Logo;
    public TextMesh Presents;

    void Start () {
        LoadGame();
    }

    IEnumerator DoLogo() {
        yield return new WaitForSeconds(2 * Time.fixedDeltaTime);
        StartCoroutine(FadeInSprite(Logo, 1f, 1f, 1f, 2f, 1f));
    }

    void LoadGame() {
        SceneManager.LoadScene("sceneGame");
    }

    IEnumerator FadeInSprite(SpriteRenderer SP, float r, float g, float b, float spd, float alpha) {
        float i = 0;
        // Alpha rises 0.03 per step, so reaching 1 takes 34 steps of spd fixed timesteps each.
        while (i < alpha) {
            i += 0.03f;
            SP.color = new Color(r, g, b, i);
            yield return new WaitForSeconds(spd * Time.fixedDeltaTime);
        }
        StartCoroutine(FadeInTxt(Presents, 1f, 1f, 1f, 1f, 1f));
    }

    IEnumerator FadeInTxt(TextMesh TM, float r, float g, float b, float spd, float alpha) {
        float i = 0;
        // Only alpha changes; the text keeps its color.
        r = TM.color.r;
        g = TM.color.g;
        b = TM.color.b;
        while (i < alpha) {
            i += 0.03f;
            TM.color = new Color(r, g, b, i);
            yield return new WaitForSeconds(spd * Time.fixedDeltaTime);
        }
        LoadGame();
    }
}
