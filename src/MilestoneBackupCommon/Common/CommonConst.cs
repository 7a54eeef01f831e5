/*
 * Central constants for the backup tools. They cover the event log source names, the settings file
 * name and the section and key names read and written in it, the backup command's exit codes, the
 * registry path for the product key, and parts of error-file names. Each section and key constant
 * has a value equal to its own name, so changing a value changes the format of the settings file
 * that existing installations already hold.
 */
namespace MilestoneBackupCommon.Common
{
    public class CommonConst
    {
        // イベントログのソース名=バックアップサービス
        public const string EVENTLOG_SOURCE_NAME_BACKUP_SERVICE = "MilestoneBackupService";
        // イベントログのソース名=バックアップコマンド
        public const string EVENTLOG_SOURCE_NAME_BACKUP_COMMAND = "MilestoneBackupCommand";
        /// <summary>
        /// EnvironmentalGetOrSetting joins this name onto the path returned by
        /// SystemUtil.GetExePath with a backslash, so the file is looked up beside that path rather
        /// than in the working directory.
        /// </summary>
        public const string ENVIRONMENT_SETTING_FILE = "MilestoneBackupTools.setting";
        /// <summary>
        /// 環境設定情報
        /// </summary>
        public const string ENVIRONMENT_STTEING_SECTION = "ENVIRONMENT_STTEING_SECTION";
        // 実行間隔(日)
        public const string EXECUTION_INTERVAL = "EXECUTION_INTERVAL";
        // バックアップ実行時刻
        public const string EXECUTION_TIME = "EXECUTION_TIME";
        // 時刻監視幅
        public const string MONITORING_MAX_MIN = "MONITORING_MAX_MIN";
        // バックアップ実行フラグ
        public const string EXECUTION_STATE = "EXECUTION_STATE";
        // バックアップ実行コマンド
        public const string EXECUTION_COMMANDO = "EXECUTION_COMMANDO";
        // 次バックアップ実行予定時刻
        public const string NEXT_EXECUTION_DATE = "NEXT_EXECUTION_DATE";
        // バックアップ先フォルダ
        public const string BACKUP_FOLDER = "BACKUP_FOLDER";
        // バックアップ先のUNC
        public const string BACKUP_FOLDER_UNC = "BACKUP_FOLDER_UNC";
        // バックアップモード
        public const string BACKUP_MODE = "BACKUP_MODE";
        // バックアップファイルプレフィックス
        public const string BACKUP_FILE_LIST_PREFIX = "BACKUP_FILE_LIST_PREFIX";
        // バックアップ世代数
        public const string NUMBER_OF_GENERATIONS = "NUMBER_OF_GENERATIONS";
        // バックアップ世代数最大値
        public const string MAX_NUMBER_OF_GENERATIONS = "MAX_NUMBER_OF_GENERATIONS";
        /// <summary>
        /// バックアップ対象情報
        /// </summary>
        public const string BACKUP_TARGET_SECTION = "BACKUP_TARGET_SECTION";
        /// <summary>
        /// バックアップ対象リストファイル名
        /// </summary>
        public const string TARGET_LIST_FOLDER_FILE_LIST_FILE_NAME = "TARGET_LIST_FOLDER_FILE_LIST_FILE_NAME";
        /// <summary>
        /// バックアップ対象リストファイルのロット種別情報セパレーター
        /// </summary>
        public const string TARGET_LIST_FOLDER_FILE_LIST_SEPARATER = "\t";
        /// <summary>
        /// バックアップコマンド復帰値_正常終了
        /// </summary>
        public const int BACKUP_COMMNAND_RETURN_CODE_SUCCESS = 0;
        /// <summary>
        /// バックアップコマンド復帰値_異常終了
        /// </summary>
        public const int BACKUP_COMMNAND_RETURN_CODE_ERROR = -1;
        /// <summary>
        /// シャットダウン実施
        /// </summary>
        public const string SHUTDOWN_ON = "SHUTDOWN_ON";
        //メール
        public const string MAIL = "MAIL";
        /// <summary>
        /// These are the keys of the MAIL section. SendErrorMail skips sending when USE_MAIL is
        /// exactly "0", and PORT must parse as an int at send time. PASSWORD is stored through
        /// SystemUtil.StringEncode and decoded with StringDecode when it is read.
        /// </summary>
        public const string USE_MAIL = "USE_MAIL";
        public const string MAIL_ADRESS = "MAIL_ADRESS";
        public const string SMTP_SERVER = "SMTP_SERVER";
        public const string PORT = "PORT";
        public const string USER_ID = "USER_ID";
        public const string PASSWORD = "PASSWORD";
        public const string SUBJECT = "SUBJECT";
        public const string MAIL_CONTENTS = "MAIL_CONTENTS";
        //エラーログ
        public const string ERROR_LOG = "ERROR_LOG";
        /// <summary>
        /// This key in the ERROR_LOG section names a file in the exe folder. SendErrorMail moves
        /// that file into an ERROR_LOG subfolder under a timestamped name before attaching it.
        /// </summary>
        public const string ERROR_LOG_FILE = "ERROR_LOG_FILE";

        //プロダクトキー格納レジストリキー
        public const string REGISTRY_KEY_STR = "SOFTWARE\\Milestone\\MilestoneBackupTools\\";
        //プロダクトキー格納レジストリ値
        public const string REGISTRY_KEY_STR_PRODUCT = "ProductKey";
        //プロダクトキー格納レジストリ暗号化文字列
        public const string REGISTRY_KEY_STR_VALUE = "REGISTRY_ENCRYPTION_KEY_PLACEHOLDER";

        //エラーファイル
        public const string ERROR_FILE_FOLDER = "#### " + "Error_File" + " #####\\" + "Error_File_";
        /// <summary>
        /// ERROR_FILE_FOLDER is a relative path fragment. It is a folder named "#### Error_File
        /// #####" followed by the file-name prefix "Error_File_", so appending a suffix gives a
        /// name inside that folder.
        /// </summary>
        public const string ERROR_FILE_INFO = "Error_File_Info.txt" ;
    }
}
