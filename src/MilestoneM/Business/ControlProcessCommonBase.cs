/*
 * Drives a control operation through InitialProcess, MainProcess and PostProcess in that order.
 * Each later step runs only while controlFlg is still true, so any step can stop the chain by
 * clearing the flag.
 */
namespace Milestone.Business
{
    /// <summary>
    /// 画面制御処理共通基底
    /// </summary>
    public class ControlProcessCommonBase
    {
        /// <summary>
        /// 処理制御Flagプロパティ
        /// </summary>
        public bool controlFlg { get; set; }

        /// <summary>
        /// The flag starts true, and ControlProsess never resets it. A second run on the same
        /// instance therefore stops after InitialProcess if an earlier run cleared the flag.
        /// </summary>
        public ControlProcessCommonBase()
        {
            //ポップアップから尚アクセスする場合等を想定しインスタンス時にセットしておきます。
            controlFlg = true;
        }

        /// <summary>
        /// 画面制御処理実行
        /// </summary>
        public void ControlProsess()
        {
            InitialProcess();
            if (controlFlg)
            {
                MainProcess();
            }
            // Re-checked here so that MainProcess can set the flag to false and prevent
            // PostProcess.
            if (controlFlg)
            {
                PostProcess();
            }
        }


        /// <summary>
        /// 画面制御前処理
        /// </summary>
        public virtual void InitialProcess()
        {
        }

        /// <summary>
        /// 画面制御処理
        /// </summary>
        public virtual void MainProcess()
        {
        }

        /// <summary>
        /// 画面制御後処理
        /// </summary>
        public virtual void PostProcess()
        {
        }
    }
}
