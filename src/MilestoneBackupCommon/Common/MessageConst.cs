namespace MilestoneBackupCommon.Common
{
    public class MessageConst
    {
        // --------------------------------------------
        // エラー
        // --------------------------------------------
        // 「実行可能なバックアップコマンドが存在しません。」
        public const string E_BACKUP_SERVICE_001 = "実行可能なバックアップコマンドが存在しません。";

        // ---------------------------------------------
        // 情報
        // --------------------------------------------
        // 「バックアップサービス監視開始」
        public const string I_BACKUP_SERVICE_001 = "Milestone Backup Service Monitoring";
        // 「バックアップコマンド実行」
        public const string I_BACKUP_SERVICE_002 = "バックアップコマンド実行";

        // ------------------------------
        // バックアップコマンドメッセージ
        // ------------------------------
        // 「バックアップフォルダが設定されていません」
        public const string E_BACKUP_COMMAND_001 = "バックアップ先フォルダが設定されていません。";
        // 「バックアップ対象リストファイルが存在しません。」
        public const string E_BACKUP_COMMAND_002 = "バックアップ対象リストファイルが存在しないか、ファイル名が設定ファイルに設定されていません。";
        // 「バックアップ対象リストファイルプレフィックスが設定されていません」
        public const string E_BACKUP_COMMAND_003 = "バックアップ対象リストファイルプレフィックスが設定されていません。";
        // 「バックアップモードが設定されていない、または、不正な値です」
        public const string E_BACKUP_COMMAND_004 = "バックアップモードが設定されていない、または、不正な値です。(BACKUP_MODE = ";
        // 「世代数が設定されていない、または、不正な値です」
        public const string E_BACKUP_COMMAND_005 = "世代が設定されていない、または、不正な値です。(NUMBER_OF_GENERATIONS = ";
        // 「バックアップフォルダの作成に失敗しました」
        public const string E_BACKUP_COMMAND_006 = "バックアップフォルダの作成に失敗しました。";
        // 「最大世代数が設定されていない、または、不正な値です」
        public const string E_BACKUP_COMMAND_007 = "設定可能な世代の最大値が設定されていない、または、不正な値です。(MAX_NUMBER_OF_GENERATIONS = ";
        // 「プロダクトキーが確認できないため使用できません。」
        public const string E_BACKUP_COMMAND_008 = "プロダクトキーが確認できないため使用できません。";
        // 「バックアップフォルダの作成でエラーが発生しました」
        public const string E_BACKUP_COMMAND_009 = "バックアップフォルダの作成でエラーが発生しました。詳細は、ErrorLogを参照してください。";
        // 「バックアップファイルの複写でエラーが発生しました」
        public const string E_BACKUP_COMMAND_010 = "バックアップファイルの複写でエラーが発生しました。詳細は、ErrorLogを参照してください。";

        // Informationメッセージ
        // 「正常終了しました。」
        public const string I_BACKUP_COMMAND_001 = "バックアップコマンドは正常に終了しました。";
        // 「正常終了しましたが、処理中にエラーが発生しました。」
        public const string I_BACKUP_COMMAND_002 = "バックアップコマンドは正常に終了しましたが、処理中にエラーが発生しました。";

        // Warningメッセージ
        // 「バックアップ先フォルダが存在します。存在フォルダの配下にバックアップされます。」
        public const string W_BACKUP_COMMAND_001 = "コピー先バックアップフォルダが既に存在しています。\r\n既存フォルダーにバックアップされます。";

        // -----------------------------
        // バックアップ設定メッセージ
        // -----------------------------
        // I（Information）
        // 「フォルダを指定してください」
        public const string I_BACKUP_SETTING_001 = "フォルダを指定してください。";
        // 「テストファイルです。」
        public const string I_BACKUP_SETTING_002 = "MilestoneBackupSetting用テストファイルです。";
        /// <summary>
        /// Meaning: this file can be deleted without problems. It is a separate line from the
        /// test-file heading above.
        /// </summary>
        public const string I_BACKUP_SETTING_003 = "このファイルは削除して問題ありません。";
        // 「バックアップ先フォルダに指定可能です。」
        public const string I_BACKUP_SETTING_004 = "バックアップ先フォルダに指定可能です。";
        // 「バックアップ設定を完了しました。」
        public const string I_BACKUP_SETTING_005 = "バックアップ設定を完了しました。";
        /// <summary>
        /// SendErrorMail's test attachment is the current time, I_BACKUP_SETTING_002 and then this
        /// text, each separated by \r\n.
        /// </summary>
        public const string I_BACKUP_SETTING_006 = "エラーメールテスト用添付テキストファイルです。";


        // W（Warning）
        // 「バックアップ先フォルダが存在します。存在フォルダの配下にバックアップされます。」
        public const string W_BACKUP_SETTING_001 = "コピー先バックアップフォルダが既に存在しています。\r\n既存フォルダーにバックアップされます。";
        // 「バックアップ先は存在するフォルダを指定してください」
        public const string W_BACKUP_SETTING_002 = "バックアップ先フォルダには、存在するフォルダを指定してください。";
        // 「指定されたパスはフォルダ、ファイルではないため指定できません。」
        public const string W_BACKUP_SETTING_003 = "指定したパスがフォルダー、または、ファイルではありません。";

        // E（Error）
        // 「コピー確認に失敗しました。」
        public const string E_BACKUP_SETTING_001 = "コピー確認に失敗しました。\r\n指定されたバックアップ先フォルダにファイル、または、フォルダをバックアップできません。";
        // 「ファイルのバックアップに失敗しました。」
        public const string E_BACKUP_SETTING_002 = "ファイルコピーに失敗しました。指定したファイルのバックアップはエラーフォルダにコピーされます。\r\n\r\n";
        // 「プロダクトキーが確認できないため使用できません。」
        public const string E_BACKUP_SETTING_003 = "プロダクトキーが確認できないため使用できません。";


        // question（Question）
        // 「設定画面を終了します。よろしいですか？」
        public const string Q_BACKUP_SETTING_001 = "設定画面を終了します。よろしいですか？";

        // メール送信用エラー
        // 改行はNewLine
        // 「ポート番号には数値を入れてください。」
        public const string W_SEND_MAIL_001 = "ポート番号は数値を入力してください。";
        /// <summary>
        /// Each of these warns that one mail field is empty: address, SMTP server, port, user ID or
        /// password. W_SEND_MAIL_001 covers a non-numeric port, which int.Parse in SendErrorMail
        /// rejects with a FormatException.
        /// </summary>
        public const string W_SEND_MAIL_002 = "送信先アドレスが未入力です。";
        public const string W_SEND_MAIL_003 = "SMTPサーバが未入力です。";
        public const string W_SEND_MAIL_004 = "ポート番号が未入力です。";
        public const string W_SEND_MAIL_005 = "ユーザIDが未入力です。";
        public const string W_SEND_MAIL_006 = "パスワードが未入力です。";

        /// <summary>
        /// The \r\n splits this into two lines: the success notice, then a prompt to check that the
        /// mail arrived in a mail client.
        /// </summary>
        public const string I_SEND_MAIL_001 = "メール送信テストに成功しました。\r\nメーラーでメールの受信を確認してください。";

        /// <summary>
        /// This is a fixed name, MilestoneBackupSetting, not a message; the O prefix sets it apart
        /// from the E, I, W and Q groups.
        /// </summary>
        public const string O_BACKUP_SETTING_001 = "MilestoneBackupSetting";
    }
}
