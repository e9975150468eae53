/*
 * Base cell holding a type code, a show flag and a bottom-steel flag. Its read, write, sizing,
 * text and drawing members do nothing here, with Read reporting success without reading, and they
 * are virtual so derived types can supply them.
 */
using System.IO;

namespace PrivoNia
{
	public partial class TCell
	{
		public sbyte ctype;

		public sbyte ashow;

		public sbyte m_chBottomSteel;

		/// <summary>
		/// ashow starts at 1, while ctype keeps its default of 0.
		/// </summary>
		public TCell()
		{
			this.ashow = 1;
			this.m_chBottomSteel = 0;
		}

		~TCell()
		{
		}

		public virtual void Write(BinaryWriter stream)
		{
		}

		public virtual bool Read(BinaryReader stream)
		{
			return true;
		}

		public sbyte GetCellType()
		{
			return this.ctype;
		}

		public virtual void SizeToStates()
		{
		}

		public virtual void StatesToSize()
		{
		}

		public sbyte GetCellShow()
		{
			return this.ashow;
		}

		public void SetCellShow(sbyte aashow)
		{
			this.ashow = aashow;
		}

		public virtual string GetCellStr(bool wflag = false)
		{
			return "";
		}

		public virtual void Show(float xx1, float yy1, float xx2, float yy2)
		{
		}
	}
}
