/*
 * Offers three kinds of box: a yes/no prompt, OK-only errors and one OK/Cancel warning. The caller
 * branches on the returned DialogResult.
 */
namespace LightWaveCLR.Browser
{
	using System.Windows.Forms;

	/// <summary>
	/// The browser's messages, each shown over its owner; each returns the choice made.
	/// </summary>
	public static class MessageBoxes
	{
		public static DialogResult ChangeFileSaveYesNo(IWin32Window owner)
		{
			// Returns Yes or No when the user is asked whether to save results that have not been
			// saved.
			return MessageBox.Show(owner, "処理結果が保存されていません。保存しますか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}

		public static DialogResult CantCreateTempFileOK(IWin32Window owner)
		{
			// The OK-only boxes can only return OK, so their result carries no choice.
			return MessageBox.Show(owner, "一時ファイルが作成できません", "書き込みエラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static DialogResult MemoryOverOK(IWin32Window owner)
		{
			return MessageBox.Show(owner, "メモリが不足しています", "メモリ不足", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static DialogResult BadParameterErrorOK(IWin32Window owner)
		{
			return MessageBox.Show(owner, "パラメータに適合しません", "パラメータエラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static DialogResult MemoryOverOKCancel(IWin32Window owner)
		{
			// OK means carry on without saving the earlier state, so the step cannot be undone;
			// Cancel means stop.
			return MessageBox.Show(owner, "メモリが不足しているため，処理前の状態を保存できません。\n元に戻せなくなりますが，処理を続けますか？", "メモリ不足", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
		}

		public static DialogResult CantExecuteArithematicsOK(IWin32Window owner)
		{
			// Reports that the clipboard holds no LightWave to compute with.
			return MessageBox.Show(owner, "クリップボードに LightWave がないため演算できません", "演算不能", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static DialogResult ArithematicsSizeErrorOK(IWin32Window owner)
		{
			// Reports that the two waves have different sampling counts.
			return MessageBox.Show(owner, "サンプリング数が異なるため演算できません", "演算不能", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
