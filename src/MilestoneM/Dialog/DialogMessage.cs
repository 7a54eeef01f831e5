/*
 * Shows modal message boxes. The three notice methods and the yes/no confirmation all go through
 * one private Show and differ only in their buttons and icon.
 */
using System.Windows.Forms;

namespace Milestone.Dialog
{
    /// <summary>
    /// メッセージダイアログ
    /// </summary>
    public static class DialogMessage
    {
        /// <summary>
        /// 情報メッセージ表示
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="detail">詳細（空文字の場合は表示しません）</param>
        /// <param name="caption">タイトル</param>
        public static void ShowInfoMessage(string message, string detail, string caption)
        {
            Show(message, detail, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 警告メッセージ表示
        /// </summary>
        public static void ShowWarningMessage(string message, string detail, string caption)
        {
            Show(message, detail, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// エラーメッセージ表示
        /// </summary>
        public static void ShowErrorMessage(string message, string detail, string caption)
        {
            Show(message, detail, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 確認ダイアログ表示（はい／いいえ）
        /// </summary>
        public static DialogResult ShowConfirmDialog(string message, string detail, string caption)
        {
            // Returns DialogResult.Yes or DialogResult.No, and the caller branches on it.
            return Show(message, detail, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        /// <summary>
        /// メッセージボックス表示
        /// </summary>
        private static DialogResult Show(string message, string detail, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // A null or empty detail leaves the message as it is. For example, message "Saved"
            // with detail "C:\x" becomes "Saved", a CR-LF line break, then "C:\x".
            if (!string.IsNullOrEmpty(detail))
            {
                message = message + "\r\n" + detail;
            }
            // Blocks until the user closes the box. The OK-only notice methods discard this
            // result.
            return MessageBox.Show(message, caption, buttons, icon);
        }
    }
}
