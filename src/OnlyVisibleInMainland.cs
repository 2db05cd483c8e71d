/*
 * Makes its GameObject active when it wakes; Start and Update do nothing.
 */
using UnityEngine;
public class OnlyVisibleInMainland : MonoBehaviour
{
    public void Awake()
    {
        if (gameObject != null)
        {
            UpdateImage(gameObject);
        }
    }

    private void UpdateImage(GameObject obj)
    {
        obj.SetActive(true);
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
