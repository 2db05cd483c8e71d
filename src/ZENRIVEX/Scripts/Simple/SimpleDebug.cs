/*
 * Wires a debug button that asks RedPacketManager to show a red packet on click. The listener is
 * added in Awake, so it is registered once per instance; Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZENRIVEX.Scripts.Simple
{
    public class SimpleDebug : MonoBehaviour
    {
        public GameObject btnRedPackage;

        private void Awake()
        {
            btnRedPackage.GetComponent<Button>().onClick.AddListener(() =>
            {
                Debug.Log("弹红包");
                MonoSingletionBase<RedPacketManager>.Instance.TryShowRedPacket(true,true,"ClickSpot",false);
            });
        }

        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
