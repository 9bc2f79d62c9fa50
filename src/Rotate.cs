/*
 * Each frame spins the object by rotateAmount times rotateSpeed per second and moves it along its
 * local up axis at movespeed.
 */
using UnityEngine;

[System.Serializable]
public class rotate : MonoBehaviour
{
    public Vector3 rotateAmount;
    public float rotateSpeed = 20;
    public float movespeed;
    public void Update()
    {
        transform.Rotate(rotateAmount * Time.deltaTime * rotateSpeed);
        transform.Translate(Vector3.up * Time.deltaTime * movespeed);

    }
    public void Main() { }
}
