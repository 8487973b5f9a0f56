/*
 * Shows the device battery level as the fill of a horizontal and a vertical image, refreshed when
 * enabled and then once a minute.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Game42
{
  public class UIGame42ForUIBattery : MonoBehaviour
  {
    [SerializeField] private Image m_ImgPowerH;
    [SerializeField] private Image m_ImgPowerV;
    private float _nextRefreshTime = -1f;

    void OnEnable()
    {
      // Setting the time to now makes the first later frame refresh at once.
      _nextRefreshTime = Time.time;
    }

    void Update()
    {
      if (_nextRefreshTime < Time.time)
      {
        var powerLevel = SystemInfo.batteryLevel;
        if (m_ImgPowerH != null)
        {
          m_ImgPowerH.fillAmount = powerLevel;
        }
        if (m_ImgPowerV != null)
        {
          m_ImgPowerV.fillAmount = powerLevel;
        }
        _nextRefreshTime = Time.time + 60f;
      }
    }
  }
}
