// Stand-in for Windows Workflow Foundation 3 (System.Workflow.*), which cannot be had here: only the
// members that Workflow1 calls. It runs the activity tree without threads: each activity runs and calls
// back when it is done, so a host call returns once the workflow has reached its next wait.
namespace System.Workflow.ComponentModel {
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Reflection;

	public sealed class DependencyProperty {
		public readonly string Name;

		public DependencyProperty(string name) {
			Name = name;
		}
	}

	//The bound value is the field named by Path on the workflow, the root activity named by Name.
	public sealed class ActivityBind {
		public string Name;
		public string Path;
	}

	public class Activity {
		private readonly Dictionary<DependencyProperty, ActivityBind> bindings = new Dictionary<DependencyProperty, ActivityBind>();

		public string Name;
		internal CompositeActivity Parent;

		public void SetBinding(DependencyProperty property, ActivityBind bind) {
			bindings[property] = bind;
		}

		private FieldInfo BoundField(DependencyProperty property, out Activity root) {
			root = this;
			while (root.Parent != null)
				root = root.Parent;
			return root.GetType().GetField(bindings[property].Path);
		}

		internal object GetValue(DependencyProperty property) {
			Activity root;
			return BoundField(property, out root).GetValue(root);
		}

		internal void SetValue(DependencyProperty property, object value) {
			Activity root;
			BoundField(property, out root).SetValue(root, value);
		}

		//Runs the activity with the host that runs the workflow, and calls done once it has finished.
		internal virtual void Execute(object host, Action done) {
			done();
		}
	}

	public sealed class ActivityCollection: Collection<Activity> {
		private readonly CompositeActivity owner;

		internal ActivityCollection(CompositeActivity owner) {
			this.owner = owner;
		}

		protected override void InsertItem(int index, Activity item) {
			item.Parent = owner;
			base.InsertItem(index, item);
		}
	}

	public class CompositeActivity: Activity {
		public readonly ActivityCollection Activities;
		public bool CanModifyActivities;

		public CompositeActivity() {
			Activities = new ActivityCollection(this);
		}

		//Runs the children in order.
		internal override void Execute(object host, Action done) {
			Run(0, host, done);
		}

		private void Run(int index, object host, Action done) {
			if (index == Activities.Count)
				done();
			else
				Activities[index].Execute(host, () => Run(index + 1, host, done));
		}
	}
}

namespace System.Workflow.Activities {
	using System;
	using System.Workflow.ComponentModel;

	public class SequenceActivity: CompositeActivity {
	}

	public class SequentialWorkflowActivity: SequenceActivity {
	}

	public class ConditionalEventArgs: EventArgs {
		public bool Result;
	}

	public class ExternalDataEventArgs: EventArgs {
	}

	public class CodeCondition {
		public event EventHandler<ConditionalEventArgs> Condition;

		internal bool Evaluate(object sender) {
			ConditionalEventArgs e = new ConditionalEventArgs();
			Condition?.Invoke(sender, e);
			return e.Result;
		}
	}

	public class CodeActivity: Activity {
		public event EventHandler ExecuteCode;

		internal override void Execute(object host, Action done) {
			ExecuteCode?.Invoke(this, EventArgs.Empty);
			done();
		}
	}

	//Checks Condition before each pass and runs its child while it is true.
	public class WhileActivity: CompositeActivity {
		public CodeCondition Condition;

		internal override void Execute(object host, Action done) {
			if (Condition.Evaluate(this))
				base.Execute(host, () => Execute(host, done));
			else
				done();
		}
	}

	public class IfElseBranchActivity: SequenceActivity {
		public CodeCondition Condition;
	}

	//Runs the first branch whose Condition is null or true.
	public class IfElseActivity: CompositeActivity {
		internal override void Execute(object host, Action done) {
			foreach (IfElseBranchActivity branch in Activities) {
				if (branch.Condition == null || branch.Condition.Evaluate(branch)) {
					branch.Execute(host, done);
					return;
				}
			}
			done();
		}
	}

	//Starts every branch in order, each running until it waits; done once all of them are done.
	public class ParallelActivity: CompositeActivity {
		internal override void Execute(object host, Action done) {
			int running = Activities.Count;
			foreach (Activity branch in Activities)
				branch.Execute(host, () => {
					if (--running == 0)
						done();
				});
		}
	}
}

namespace System.Workflow.Runtime {
	public class CorrelationToken {
		public string Name;
		public string OwnerActivityName;
	}
}
