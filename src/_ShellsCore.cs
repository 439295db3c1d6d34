// TEMPORARY declaration shells (issue 5); replaced by real files.
