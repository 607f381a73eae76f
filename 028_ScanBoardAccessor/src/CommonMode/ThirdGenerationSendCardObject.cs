/*
 * Holds the settings of a third-generation send card and copies them between instances. Clone
 * creates a fresh object through the constructor and fills it by calling CopyTo, so both copy
 * paths share one field list. A property added to the class must also be added to CopyTo, or
 * clones keep the constructor default for it.
 */
using Nova.SampleFrameWork.Common;
using Nova.SampleFrameWork.Utilities;

namespace ScanBoardAccessor.CommonMode {
    public class ThirdGenerationSendCardObject : IDeepCopyReferenceType<ThirdGenerationSendCardObject>, IDeepCloneable<ThirdGenerationSendCardObject> {
        #region Property
        public float FieldRate { get; set; }
        public int CompanyID { get; set; }
        public int ModalID { get; set; }
        public string SN { get; set; }
        public bool IsSerdes { get; set; }
        public bool Is3DEnable { get; set; }
        #endregion //Property

        /// <summary>
        /// FieldRate starts at 60 and both flags start off, while CompanyID and ModalID stay 0 and
        /// SN stays null.
        /// </summary>
        public ThirdGenerationSendCardObject() {
            FieldRate = 60.0f;
            IsSerdes= false;
            Is3DEnable = false;
        }

        #region Public Fun
        public ThirdGenerationSendCardObject Clone() {
            ThirdGenerationSendCardObject obj = new ThirdGenerationSendCardObject();
            // The target here is never null, so this branch does not return null.
            if(false == CopyTo(obj)) {
                return null;
            }
            return obj;
        }

        /// <summary>
        /// Returns false and changes nothing when obj is null; otherwise it overwrites all six
        /// properties and returns true.
        /// </summary>
        public bool CopyTo(ThirdGenerationSendCardObject obj) {
            if(null == obj) {
                return false;
            }
            ThirdGenerationSendCardObject newObj = (ThirdGenerationSendCardObject)obj;
            newObj.CompanyID = this.CompanyID;
            newObj.FieldRate = this.FieldRate;
            newObj.ModalID = this.ModalID;
            newObj.SN = this.SN;
            newObj.IsSerdes = this.IsSerdes;
            newObj.Is3DEnable = this.Is3DEnable;
            return true;
        }
        #endregion //Public Fun
    }
}
