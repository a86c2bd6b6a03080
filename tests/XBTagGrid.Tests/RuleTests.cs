/*
 * Tests the rules layer without the grid: how TagStatus derives validity and a fix-it action from
 * a tag's flags, how TGI_Model matches part-number patterns, and how a RulesTag from the
 * repository types parameter values and tracks its dirty state. StatusTag is a settable ITag stub,
 * so each case feeds TagStatus only the flags it needs.
 */
using System.Linq;
using Xunit;

using Telvovel.XBF.Data;
using Telvovel.XBF.Rules;
using Telvovel.XBF.Settings;

namespace Telvovel.XBF.UI.TagGrid.Tests
{
    public class RuleTests
    {
        /// <summary>
        /// Every member is settable and Save does nothing, so a case sets just the validity flags
        /// it tests.
        /// </summary>
        private sealed class StatusTag : ITag
        {
            public string Name { get; set; }
            public string Key { get; set; }
            public string PartNumber { get; set; }
            public string PDSG { get; set; }
            public IProject Project { get; set; }
            public bool IsRulesBound { get; set; }
            public bool IsRulesValidationRequired { get; set; }
            public TagValidity ConfigurationValid { get; set; }
            public TagValidity PerformanceValid { get; set; }
            public void Save() { }
        }

        /// <summary>
        /// Each row gives rules validation required, configuration and performance validity and
        /// visibleConfigValid, then the expected validity and fix, passed as int and cast back.
        /// Required validation or configuration needing calculation gives ValidateInRules.
        /// Otherwise invalid configuration decides next, with OpenDetailedView only when
        /// visibleConfigValid is true, and performance is consulted last.
        /// </summary>
        [Theory]
        [InlineData(true, TagValidity.Valid, TagValidity.Valid, true, TagValidity.RequireCalculation, (int)FixItActions.ValidateInRules)]
        [InlineData(false, TagValidity.RequireCalculation, TagValidity.Valid, true, TagValidity.RequireCalculation, (int)FixItActions.ValidateInRules)]
        [InlineData(false, TagValidity.Valid, TagValidity.Valid, true, TagValidity.Valid, (int)FixItActions.None)]
        [InlineData(false, TagValidity.Valid, TagValidity.Invalid, true, TagValidity.Invalid, (int)FixItActions.OpenDetailedView_Performance)]
        [InlineData(false, TagValidity.Valid, TagValidity.RequireCalculation, true, TagValidity.RequireCalculation, (int)FixItActions.RunCalculations)]
        [InlineData(false, TagValidity.Invalid, TagValidity.Valid, true, TagValidity.Invalid, (int)FixItActions.OpenDetailedView)]
        [InlineData(false, TagValidity.Invalid, TagValidity.Valid, false, TagValidity.Invalid, (int)FixItActions.None)]
        public void Tag_status_follows_validation_then_configuration_then_performance(bool rulesRequired, TagValidity configuration, TagValidity performance, bool visibleConfigValid, TagValidity valid, int fix)
        {
            TagStatus status = new TagStatus(new StatusTag { IsRulesValidationRequired = rulesRequired, ConfigurationValid = configuration, PerformanceValid = performance }, visibleConfigValid);
            Assert.Equal(valid, status.Valid);
            Assert.Equal((FixItActions)fix, status.FixItAction);
        }

        /// <summary>
        /// A pattern with no star must equal the part number; a trailing star accepts any part
        /// number starting with the text before it, so AHU-STD* takes AHU-STD-2 but AHU-XL* rejects
        /// AHU-STD.
        /// </summary>
        [Theory]
        [InlineData("AHU-STD", "AHU-STD", true)]
        [InlineData("AHU-STD", "AHU-STD-2", false)]
        [InlineData("AHU-STD*", "AHU-STD-2", true)]
        [InlineData("AHU-XL*", "AHU-STD", false)]
        public void A_part_number_pattern_matches_itself_or_what_starts_like_it_before_a_star(string pattern, string partNumber, bool matches)
        {
            Assert.Equal(matches, TGI_Model.MatchesPattern(pattern, partNumber));
        }

        [Fact]
        public void A_parameter_keeps_its_kind_and_a_change_leaves_the_tag_needing_validation_and_calculation()
        {
            // The repository comes straight from its singleton and is disposed when the using
            // block ends.
            using (Repository repository = Repository.Instance)
            {
                // Asks for project 1, Office Tower, builder AHU and part number AHU-STD, and takes
                // the first tag returned.
                RulesTag tag = repository.GetRulesTags(1, "Office Tower", "AHU", new[] { "AHU-STD" }).First();
                IParameter fans = tag.AddParameter("Unit.Fans");
                // Binding and calculating first leave the tag clean, so the edits below are its
                // only changes.
                tag.BindRules();
                tag.CalculatePerformance();
                Assert.False(tag.IsDirty);

                // Values set as strings are converted to the parameter's kind: "3" reads back as
                // the double 3 and the decimal 3, and "false" as the bool false.
                fans.Value = "3";
                tag.AddParameter("Unit.Filter").Value = "false";
                Assert.Equal(3d, fans.Value);
                Assert.Equal(false, tag.AddParameter("Unit.Filter").Value);
                Assert.Equal(3m, fans.GetValueAsDecimal());
                // An undefined parameter name gives null rather than a new parameter.
                Assert.Null(tag.AddParameter("Unit.Undefined"));
                // After the edits the tag is dirty, needs rules validation, and its performance
                // needs calculation again.
                Assert.True(tag.IsDirty);
                Assert.True(tag.IsRulesValidationRequired);
                Assert.Equal(TagValidity.RequireCalculation, tag.PerformanceValid);
            }
        }
    }
}
