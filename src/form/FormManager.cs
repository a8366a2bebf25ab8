using java.util;
using kairo.unity.form;

namespace form
{
	/// <summary> The stack of open forms; the top one is updated and touched, all are drawn from the bottom up. </summary>
	public class FormManager
	{
		private static FormManager instance_ = null;
		private Vector forms_ = new Vector();

		public static FormManager GetInstance()
		{
			if (instance_ == null)
			{
				instance_ = new FormManager();
			}
			return instance_;
		}

		public void Push(FormBase f)
		{
			f.Init();
			forms_.AddElement(f);
		}

		public void Pop()
		{
			FormBase f = GetTopForm();
			if (f == null) return;
			forms_.RemoveElement(f);
			f.Finish();
		}

		public void Draw(kairo.unity.ui.Graphics g)
		{
			for (int i = 0; i < forms_.Size(); i++) ((FormBase)forms_.ElementAt(i)).Draw(g);
		}

		/// <summary> The form on top, or null when none is open. </summary>
		public FormBase GetTopForm()
		{
			return forms_.Size() == 0 ? null : (FormBase)forms_.LastElement();
		}
	}
}
