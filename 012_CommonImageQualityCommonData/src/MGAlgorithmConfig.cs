/*
 * Groups three parameter objects, MgParam, PanelInformParam and JudgeThreshold, into one
 * XML-serializable root with no namespace, and the constructor creates each one so none is null on
 * a new instance.
 */
using System;
using System.Xml.Serialization;

namespace Common.ImageQuality.CommonData
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class MGAlgorithmConfig
    {

        public MGAlgorithmConfig()
        {
            this.MgParam = new MgParam();
            this.PanelInformParam = new PanelInformParam();
            this.JudgeThreshold = new JudgeThreshold();
        }

        public MgParam MgParam { get; set; }

        public PanelInformParam PanelInformParam { get; set; }

        public JudgeThreshold JudgeThreshold { get; set; }
    }
}
