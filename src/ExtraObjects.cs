using UnityEngine;

// интерфейс для взаимодействия с доп мисс объектами
public class ExtraObjects : MonoBehaviour
{

}
