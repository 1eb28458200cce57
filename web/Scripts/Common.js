// Client functions that the pages' registered scripts call.
