/*
 * Holds one CPU type's count, price and per-click speed, loaded from and saved to DataManager.
 * Buying spends coins and adds to the count. Using one removes it from the count, hands this
 * component to MotherBoard through the static cpuStorage, places its image on the board and closes
 * the enclosing canvas. Each change is saved before the label is redrawn.
 */
using UnityEngine;
using UnityEngine.UI;

public class CPU : MonoBehaviour
{
    public Text cpuDisplayer;  //텍스트 띄우기용
    public GameObject CPUImg;
    private GameObject CPUCanvas;

    public string CPUname;
    public int num;                 /* 개수 */
    public int cost = 1;            /* 구매 가격 */
    public int coinsPerClick = 1;   /* 클릭당 코인 수 */

    public int successRate;             /* 강화 확률 */
    public int randomBoxRate;           /* 룰렛 상자 확률 */
   
    void Awake()
    {
        DataManager.Instance.LoadCPU(this);
        UpdateUI();
    }

    private void OnEnable()
    {
        UpdateUI();
    }

    void Update()
    {
        
    }

    /* CPU 구입 */
    public void PurchaseCPU()
    {
        SoundManager.sounds.PlaySoundButtonClick();
        if (DataManager.Instance.Coin >= cost)
        {
            DataManager.Instance.Coin -= cost;
            num++;
            DataManager.Instance.SaveCPU(this);
            UpdateUI();
        }

    }

    public void UseCPU()            /* cpu사용시 메인보드에 cpu이미지 넣기 */
    {
        // The canvas is the fourth ancestor of this object, so the item must stay at that depth in
        // the hierarchy.
        CPUCanvas = gameObject.transform.parent.parent.parent.parent.gameObject;
        SoundManager.sounds.PlaySoundButtonClick();
        // A CPU is only placed when one is owned and the board slot is empty; otherwise nothing
        // changes.
        if (num > 0 && MotherBoard.Instance.selectedCPU == null)
        {
            num--;                              // 하나 사용
            MotherBoard.cpuStorage = this;      // 선택된 CPU를 cpuStorage에 넘김
            DataManager.Instance.SaveCPU(this);
            UpdateUI();
            MotherBoard.Instance.SetCPU(CPUImg);        // cpu이미지를 메인보드로
            CPUCanvas.SetActive(false);
        }
    }

    public void UpdateUI()
    {
        // The "#,0" format adds group separators, so a cost of 12345 shows as 12,345.
        cpuDisplayer.text = "Cost : " + cost.ToString("#,0") + "\nNum : " + num + "\nSpeed : " + coinsPerClick;
    }
}
