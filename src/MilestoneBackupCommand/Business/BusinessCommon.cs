/*
 * Appends one error record to the error log file beside the executable. Callers set ErrorMsg,
 * ErrorExp or both, then call MakeErrorFile. Each set part adds a leading line break and its text
 * after the timestamp. With both set, the record therefore starts with two line breaks, then the
 * time, the message, and the exception's Source, Message and StackTrace. The log file name is read
 * from the settings again on every call.
 */
using Milestone.Utility;
using MilestoneBackupCommon.Common;
using System;

namespace MilestoneBackupCommand.Business
{
    class BusinessCommon
    {
        public Exception ErrorExp { get; set; }
        public string ErrorMsg { get; set; }

        public BusinessCommon()
        {
            this.ErrorExp = null;
        }


        public void MakeErrorFile()
        {
            try
            {
                SystemUtil systemUtil = new SystemUtil();

                FileUtil fileUtil = new FileUtil();

                string getErrorMsg = DateTime.Now.ToString();


                if (!string.IsNullOrEmpty(ErrorMsg))
                {
                    getErrorMsg = "\r\n" + getErrorMsg + "\r\n" + ErrorMsg;
                }
                if (ErrorExp != null)
                {
                    getErrorMsg = "\r\n" + getErrorMsg + "\r\n" + ErrorExp.Source + "\r\n" + ErrorExp.Message + "\r\n" + ErrorExp.StackTrace;
                }

                EnvironmentalGetOrSetting environmentalGetOrSetting = new EnvironmentalGetOrSetting();
                environmentalGetOrSetting.getSetupData();

                string errorLogPath = systemUtil.GetExePath() + @"\" + environmentalGetOrSetting.errorLogFile;


                fileUtil.OpenTxtFile(errorLogPath, "A", System.Text.Encoding.UTF8);
                fileUtil.WriteLine(getErrorMsg);
                fileUtil.Flush();
                fileUtil.CloseTxtFile();
            }
            catch
            {
                throw;
            }
        }
    }
}
