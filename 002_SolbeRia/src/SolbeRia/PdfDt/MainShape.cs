/*
 * Window base whose layout and target-file hooks do nothing until a subclass overrides them;
 * CanOverwriteTargetFile answers false by default.
 */
namespace SolbeRia.PdfDt
{
    class MainShape
    {
		public virtual void InitTargetFileName() {}
		public virtual bool   CanOverwriteTargetFile() { return false; }
		public virtual void SaveLayout() {}
		public virtual void RestoreLayout() {}

        public void DeleteTargetFile()
        {
        }

        protected void SaveWindowLayout()
        {
        }

        protected void RestoreWindowLayout()
        {
        }
    }
}
