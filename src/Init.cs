namespace ApprovalSequentialEdition {
	// The initiation form's data, as XmlSerializer reads it: <Init><contact><Person><DisplayName>Bob</DisplayName></Person></contact><comments>please review</comments></Init>
	public class Init {
		public Person[] contact;
		public string comments;
	}

	public class Person {
		public string DisplayName;
	}
}
