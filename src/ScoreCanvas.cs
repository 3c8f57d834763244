/*
 * A floating score label that rises steadily, and fades out then destroys itself once it is given
 * a score.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScoreCanvas : MonoBehaviour {

    private Text scoreTxt;
    [SerializeField] private float speed = 10f;
	private void Awake()
	{
        scoreTxt = transform.GetComponentInChildren<Text>();
	}

	private void Update()
	{
        transform.Translate(Vector3.up * speed * Time.deltaTime);
	}
	
    public void SetScoreText(int score)
    {
        scoreTxt.text = score.ToString();
        StartCoroutine(Fade());
    }

    private IEnumerator Fade()
    {
        Color textColor = scoreTxt.color;

        // Alpha drops by 0.05 every 0.1 seconds, so a fully opaque label fades in about 2 seconds
        // (20 steps).
        while(scoreTxt.color.a > 0f)
        {
            yield return new WaitForSeconds(0.1f);
            Color tempColor = scoreTxt.color;
            tempColor.a -= .05f;
            scoreTxt.color = tempColor;
        }
        Destroy(gameObject);
    }
}
