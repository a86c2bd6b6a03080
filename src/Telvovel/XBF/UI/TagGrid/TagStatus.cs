/*
 * Reduces a tag's state to one validity value, a fix-it action and a user-facing description.
 * UpdateStatus reads the tag's rules-validation flag and its configuration and performance
 * validity. A pending rules validation or an uncalculated configuration takes priority; after
 * that, configuration validity decides, and performance matters only when the configuration is
 * valid. The parameterless constructor leaves no tag, so IsRulesBound and UpdateStatus only work
 * on instances built with the tag constructor.
 */
using Telvovel.XBF.Data;

namespace Telvovel.XBF.UI.TagGrid
{
    internal class TagStatus
    {
        private ITag _tag;

        private string _description;
        private FixItActions _fixItAction;
        private TagValidity _valid;

        public TagStatus()
        {
            // Defaults to "needs calculation" with no action offered and no text.
            _description = "";
            _fixItAction = FixItActions.None;
            _valid = TagValidity.RequireCalculation;
        }

        public TagStatus(ITag tag, bool isVisibleConfigValid)
        {
            _tag = tag;
            // The status is computed once here; later changes to the tag show up only after
            // UpdateStatus is called again.
            UpdateStatus(isVisibleConfigValid);

        }

        public string Description
        {
            get { return _description; }
        }

        public bool IsRulesBound
        {
            get { return _tag.IsRulesBound; }
        }

        public FixItActions FixItAction
        {
            get { return _fixItAction; }
        }

        public TagValidity Valid
        {
            get { return _valid; }
        }

        public void UpdateStatus(bool isVisibleConfigValid)
        {
            bool isRulesRequired;

            TagValidity configValid;
            TagValidity perfValid;

            isRulesRequired = _tag.IsRulesValidationRequired;
            configValid = _tag.ConfigurationValid;
            perfValid = _tag.PerformanceValid;

            // Takes priority over every other result. For example, with rules not required,
            // configuration Valid and performance RequireCalculation, the code falls through to
            // the inner switch and picks RunCalculations.
            if (isRulesRequired || configValid == TagValidity.RequireCalculation)
            {
                _valid = TagValidity.RequireCalculation;
                _fixItAction = FixItActions.ValidateInRules;
                _description = "The tag must be validated.  Click to validate.";
                return;
            }

            switch (configValid)
            {
                case TagValidity.Valid:
                    // Performance is looked at only here; when the configuration is invalid,
                    // performance validity has no effect.
                    switch (perfValid)
                    {
                        case TagValidity.Invalid:
                            _valid = TagValidity.Invalid;
                            _fixItAction = FixItActions.OpenDetailedView_Performance;                   
                            _description = "Configuration is valid, but Performance is invalid.  Click to open in detailed view.";
                            break;
                        case TagValidity.Valid:
                            _valid = TagValidity.Valid;
                            _fixItAction = FixItActions.None;
                            _description = "Tag is valid.";
                            break;
                        case TagValidity.RequireCalculation:
                            _valid = TagValidity.RequireCalculation;
                            _fixItAction = FixItActions.RunCalculations;
                            _description = "Configuration is valid, but Performance must be re-calculated.  Click to calculate Performance.";
                            break;
                    }
                    break;
                case TagValidity.Invalid:                
                    _valid = TagValidity.Invalid;
                    // When the inputs visible in the grid are all valid, the invalid ones must be
                    // hidden, so the action opens the detailed view. Otherwise the user can fix
                    // them in the grid, and no action is offered.
                    if (isVisibleConfigValid)
                    {
                        _fixItAction = FixItActions.OpenDetailedView;
                        _description = "Configuration inputs not visible in the grid view are invalid.  Click to open in detailed view.";
                    }
                    else
                    {
                        _fixItAction = FixItActions.None;
                        _description = "Configuration is invalid.";
                    }
                    break;
            }
        }
    }
}
