using UnityEngine;

/// <summary>
/// Breakable object: child 0 must hold the broken pieces, each with a MeshCollider, shown and
/// blasted apart when health runs out.
/// </summary>
[RequireComponent(typeof(MeshCollider))]
public class DamageableObject : MonoBehaviour, IDamagable
{
    [SerializeField] float maxHealth = 2;
    [SerializeField] float lifeTimeAfterDestroy = 3.0f;
    [SerializeField] int score = 100; // количество очков за уничтожение этого объекта

    float health;

    GameObject destroyedObject;

    MeshRenderer meshRenderer;
    MeshCollider meshCollider;

    GameObject point; // точка в которой будет произведен взрыв

    Explosion explosion;

    GameObject sparksFX;// эффект при попадании по объекту

    void Start()
    {
        // Also adds this object's score to the level target score and needs
        // GameController.Instance.Sparks at start.
        tag = "Hitable";
        health = maxHealth;

        meshRenderer = GetComponent<MeshRenderer>();
        meshCollider = GetComponent<MeshCollider>();

        destroyedObject = transform.GetChild(0).gameObject;

        // находим точку, в которой будут производиться взрывы
        point = new GameObject();
        point.name = "Point";
        // The blast point sits at the collider bounds centre, so pieces fly outward from the
        // middle of the object.
        point.transform.position = meshCollider.bounds.center;
        point.transform.SetParent(transform);

        explosion = point.AddComponent<Explosion>();

        // добавляем компонент Piece и вычислем колайдеры каждого полигона
        for (int i = 0; i < destroyedObject.transform.childCount; i++)
        {
            destroyedObject.transform.GetChild(i).gameObject.AddComponent<Piece>();

            MeshCollider coll = destroyedObject.transform.GetChild(i).GetComponent<MeshCollider>();

            // добавляем коллайдер в explosion
            explosion.AddCollider(coll);
        }


        if (LevelManager.Instance)
        {
            LevelManager.Instance.TargetScore += score;
        }

		sparksFX = GameController.Instance.Sparks;

      
    }

    public void Destroy()
    {
        // выключаем дополнительные объекты если есть
        ExtraObjects extraObjects = GetComponentInChildren<ExtraObjects>();
        if (extraObjects != null)
        {
            // The loop body does not depend on i; it switches off the whole ExtraObjects holder.
            for (int i = 0; i < extraObjects.transform.childCount; i++)
            {
                extraObjects.gameObject.SetActive(false);
            }
        }

        destroyedObject.SetActive(true);
        explosion.Explode();

        // монеты
        int rndCoins = Random.Range(1, 3);
        if (ScoreManager.Instance)
        {
            ScoreManager.Instance.AddCoins(rndCoins);
            ScoreManager.Instance.AddRage(200);
        }

        // очки
        GameObject scoreCanv = Instantiate(GameController.Instance.ScoreCanvas, point.transform.position, Quaternion.identity);
        scoreCanv.GetComponent<ScoreCanvas>().SetScoreText(score);

        // выключаем свою геометрию
        meshRenderer.enabled = false;
        meshCollider.enabled = false;

        Destroy(gameObject, lifeTimeAfterDestroy);

        // звук
        if (AudioManager.Instance)
		{
			AudioManager.Instance.PlaySound("Break");
		}

		if (ScoreManager.Instance)
		{
			ScoreManager.Instance.AddScore(score);
		}
    }

    public void TakeDamage(float damage, Vector3 pos)
    {
        // Once health reaches zero further hits are ignored, so Destroy runs only once.
        if (health <= 0)
            return;

        health -= damage;

        if (health <= 0)
        {
            Destroy();
        }

		Instantiate(sparksFX, pos, Quaternion.identity); // создаем эффект

		// звук 
		if (AudioManager.Instance)
		{
			AudioManager.Instance.PlaySound("Hit");
		}
    }

    /// <summary>
    /// Moves the level target by the change, and the new score is the one awarded on destruction.
    /// </summary>
    public void SetScore(int score)
    {
        if (LevelManager.Instance)
        {
            LevelManager.Instance.TargetScore += score - this.score;
        }
        this.score = score;
    }
}
