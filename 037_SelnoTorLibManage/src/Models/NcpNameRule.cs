/*
 * Models a naming rule with a name, an id, an editable flag and an add time as text. A Detail
 * subclass adds a list of rule items, and a separate config type holds just a name and an id.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SelnoTor.LibManage.Models
{
    public class NcpNameRule
    {
        public string RuleName { get; set; }
        public string Id { get; set; }
        public bool Editable { get; set; }

        public string AddTime { get; set; }
        [JsonIgnore]
        public DateTime AddDate
        {
            get
            {
                DateTime result;

                if (DateTime.TryParse(this.AddTime, out result))
                {
                    return result;
                }

                return DateTime.MinValue;
            }
        }
        public override string ToString()
        {
            // Never returns null, so display code gets an empty string for a rule with no name.
            return RuleName ?? "";
        }

        public NcpNameRuleDetail CopyTo()
        {
            var result = new NcpNameRuleDetail();
            result.RuleName = RuleName;
            result.Id = Id;
            result.Editable = Editable;
            result.AddTime = AddTime;
            // Rules is shared by reference when this instance is an NcpNameRuleDetail and is null
            // otherwise, so editing the copy's list also changes the original's.
            result.Rules = (this as NcpNameRuleDetail)?.Rules;
            return result;
        }
    }



    public class NcpNameRuleDetail : NcpNameRule
    {

        public List<NcpNameRuleItem> Rules { get; set; }
    }

    public class NcpNameRuleConfig
    {
        public string RuleName { get; set; }
        public string Id { get; set; }
    }
    public class NcpNameRuleItem
    {
        public int Number { get; set; }
        public NcpNameRuleItemType ItemType { get; set; }

        /// <summary>
        /// Not serialized, so a deserialized item has a null RuleFunc until code assigns one.
        /// </summary>
        [JsonIgnore]
        public Func<object, string> RuleFunc { get; set; }
    }
}
