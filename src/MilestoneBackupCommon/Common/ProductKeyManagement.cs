/*
 * Reads and writes the product key string as a value under HKEY_LOCAL_MACHINE in the 64-bit
 * registry view, with ProductKeyStr as the input and output slot. Both methods report success as a
 * bool. Registry errors inside their inner try become false rather than exceptions.
 */
using Microsoft.Win32;
using Milestone.Utility;
using System;

namespace MilestoneBackupCommon.Common
{
    public class ProductKeyManagement
    {
        // プロダクトキー文字列
        public string ProductKeyStr { get; set; }

        /// <summary>
        /// レジストリからプロダクトキーを取得
        /// </summary>
        /// <returns></returns>
        public bool getProductkeyFromRegitry()
        {
            try
            {
                SystemUtil systemUtil = new SystemUtil();
                // 64bitマシーンの場合は、Registry64で取得レジストリが異なるため、注意
                RegistryKey rk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                // ProductKeyStr is cleared first, so after a failed read it holds "" rather than a
                // previous key.
                ProductKeyStr = "";
                bool flg = false;
                try
                {
                    // A missing subkey makes OpenSubKey return null, and the following GetValue
                    // call throws. The inner catch turns that into false. A present key with no
                    // value also gives false.
                    if (rk.OpenSubKey(CommonConst.REGISTRY_KEY_STR).GetValue(CommonConst.REGISTRY_KEY_STR_PRODUCT) != null)
                    {
                        ProductKeyStr = rk.OpenSubKey(CommonConst.REGISTRY_KEY_STR).GetValue(CommonConst.REGISTRY_KEY_STR_PRODUCT).ToString();
                    }
                    else
                    {
                        flg = true;
                    }
                }
                catch
                {
                    flg = true;
                }
                return !flg;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// プロダクトキーをレジストリに登録する
        /// </summary>
        /// <returns></returns>
        public bool setProductkeyInRegitry()
        {
            try
            {
                SystemUtil systemUtil = new SystemUtil();
                bool flg = false;
                // A null or empty key is never written and returns false.
                if (!string.IsNullOrEmpty(ProductKeyStr))
                {
                    try
                    {
                        // 64bitマシーンの場合は、Registry64で取得レジストリが異なるため、注意
                        RegistryKey rk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                        // CreateSubKey opens the key if it exists and creates it otherwise.
                        // Writing under HKEY_LOCAL_MACHINE normally needs administrator rights; a
                        // refusal lands in the catch and returns false.
                        RegistryKey rk2 = rk.CreateSubKey(CommonConst.REGISTRY_KEY_STR, RegistryKeyPermissionCheck.ReadSubTree);
                        rk2.SetValue(CommonConst.REGISTRY_KEY_STR_PRODUCT, ProductKeyStr, RegistryValueKind.String);
                    }
                    catch
                    {
                        flg = true;
                    }
                }
                else
                {
                    flg = true;
                }
                return !flg;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
    }
}
