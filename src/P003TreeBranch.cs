/*
 * Makes a branch drop out of the scene. Fall detaches it and turns off its collider. Each Update
 * then spins it about its left axis and moves it down in world space at the given speeds, until it
 * passes y = -0.3 and is destroyed.
 */
using UnityEngine;

public class P003TreeBranch : MonoBehaviour {

    bool FallEnable = false;
    float rotateSpeed;//旋转速度
    float moveSpeed;//移动速度
    public bool IsLeftTreeBranch = false;

    private void Update()
    {
        if (FallEnable)
        {
            transform.Rotate(Vector3.left * rotateSpeed * Time.deltaTime);
            transform.Translate(Vector3.down * moveSpeed * Time.deltaTime, Space.World);

            if (transform.position.y < -0.3f)
            {
                Destroy(gameObject);

            }

        }



    }




    /// <summary>
    /// 掉落
    /// </summary>
    public void Fall(float moveSpeed = 1, float rotateSpeed = 360)
    {

        gameObject.GetComponent<Collider>().enabled = false;
        transform.parent = null;

        FallEnable = true;
        this.moveSpeed = moveSpeed;
        this.rotateSpeed = rotateSpeed;




    }







}
