/*
 * Shows a loading pane that deactivates itself once thirty seconds have counted down, and each
 * call to Show restarts that countdown.
 */
using UnityEngine;

public class NewLoadingPane : MonoBehaviour
{
    //제거하기 위한 시간
    float hideTime;

    void Start()
    {

    }

    void Update()
    {
        hideTime -= RealTime.deltaTime;

        // Deactivating the object stops Update, so the countdown pauses until Show runs again.
        if (hideTime <= 0)
        {
            Hide();
        }
    }


    //show 할 때는 hideTime 재조정
    public void Show()
    {
        hideTime = 30.0f;

        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
