//! The post feed of followed channels, and the channel directory. A channel is any group room;
//! a post is a message there that answers nothing, and its comments are the messages answering it.

use crate::api::{buf, bytes, open_timeline};
use crate::core::*;
use crate::ffi::*;
use crate::wire::{encode_vec, Writer};

fn is_post(e: &Event) -> bool {
    e.reply_to.is_none() && !e.content.is_state() && !matches!(e.content, Content::Redacted | Content::LiveLocation { .. })
}

/// Every post the feed can show its reader, with its room; a blocked author's are left out.
fn all_posts<'a>(s: &'a State, f: &Feed, me: &str) -> Vec<(&'a Room, &'a Event)> {
    s.rooms.iter()
        .filter(|r| f.rooms.contains(&r.id) && r.joined(me))
        .flat_map(|r| r.events.iter().filter(|e| is_post(e) && !s.hidden(me, &e.sender)).map(move |e| (r, e)))
        .collect()
}

/// The feed's posts, newest first, every one since the oldest it has paged in.
pub fn posts(s: &State, feed: u64) -> Res<Vec<u8>> {
    let f = s.feeds.get(&feed).ok_or(Error { tag: OTHER, message: "unknown feed".into() })?;
    let me = s.me(f.client)?;
    let mut all = all_posts(s, f, &me);
    all.retain(|(_, e)| e.ts >= f.since);
    all.sort_by_key(|(_, e)| std::cmp::Reverse(e.ts));
    Ok(encode_vec(|w| w.seq(all.into_iter(), |w, (r, e)| {
        let comments: Vec<&Event> = r.events.iter().filter(|c| c.reply_to.as_deref() == Some(e.id.as_str())
            && !matches!(c.content, Content::Redacted) && !s.hidden(&me, &c.sender)).collect();
        w.string(&r.id);
        w.string(&r.name);
        w.opt_string(r.avatar.as_deref());
        s.write_event(w, r, e, &me);
        w.u32(comments.len() as u32);
        w.opt(comments.last(), |w, c| {
            w.string(&c.sender);
            w.opt_string(s.name_of(&c.sender).as_deref());
            write_message_content(w, &c.content);
        });
    })))
}

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_feed_rooms() |s, c, me| {
    let rooms = s.user(&me)?.feed_rooms.clone();
    Ok(buf(|w| w.strings(&rooms)))
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_set_feed_room(room: RustBuffer, enabled: i8) |s, c, me| {
    let room = text(room);
    s.joined_room(&me, &room)?;
    let rooms = &mut s.user_mut(&me)?.feed_rooms;
    rooms.retain(|r| *r != room);
    if enabled != 0 { rooms.push(room); }
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_open_feed(rooms: RustBuffer) |s, c, me| {
    let rooms = crate::api::strings(rooms);
    let id = next_id();
    // Nothing older than the feed is loaded until it pages back; new posts show as they come.
    s.feeds.insert(id, Feed { client: c, rooms, since: now_ms() });
    Ok(Value::U64(s.handle(Obj::Feed(id))))
});

object_lifetime!(uniffi_zenlerio_ffi_fn_clone_postfeed, uniffi_zenlerio_ffi_fn_free_postfeed);

fn feed(s: &mut State, ptr: u64) -> Res<(u64, u64, String)> {
    let Obj::Feed(id) = s.take(ptr)? else { return err(OTHER, "not a feed") };
    let client = s.feeds[&id].client;
    let me = s.me(client)?;
    Ok((id, client, me))
}

/// A room of the feed that the account is in.
fn feed_room(s: &mut State, id: u64, me: &str, room: &str) -> Res<()> {
    if !s.feeds[&id].rooms.iter().any(|r| r == room) {
        return err(OTHER, "this room is not in the feed");
    }
    s.joined_room(me, room)?;
    Ok(())
}

macro_rules! feed_method {
    ($name:ident ( $($arg:ident : $ty:ty),* ) |$s:ident, $f:ident, $c:ident, $me:ident| $body:block) => {
        async_export!($name(ptr: u64 $(, $arg: $ty)*) {
            with(|$s| {
                #[allow(unused_variables)]
                let ($f, $c, $me) = feed($s, ptr)?;
                $body
            })
        });
    };
}

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_method_postfeed_observe(ptr: u64, listener: u64, status: &mut RustCallStatus) -> u64 {
    call(status, || with(|s| {
        let (id, _, _) = feed(s, ptr)?;
        Ok(s.add_task(Listener { iface: Iface::Feed, handle: listener }, Watch::Feed { feed: id }))
    }))
}

#[no_mangle]
pub extern "C" fn uniffi_zenlerio_ffi_fn_method_postfeed_is_empty(ptr: u64, status: &mut RustCallStatus) -> i8 {
    call(status, || with(|s| {
        let (id, _, me) = feed(s, ptr)?;
        Ok(all_posts(s, &s.feeds[&id], &me).is_empty() as i8)
    }))
}

feed_method!(uniffi_zenlerio_ffi_fn_method_postfeed_load_older() |s, f, c, me| {
    let times = all_posts(s, &s.feeds[&f], &me).iter().map(|(_, e)| e.ts).collect();
    let (since, start) = page_back(times, s.feeds[&f].since);
    s.feeds.get_mut(&f).unwrap().since = since;
    Ok(Value::bool(start))
});

feed_method!(uniffi_zenlerio_ffi_fn_method_postfeed_send_text(room: RustBuffer, body: RustBuffer) |s, f, c, me| {
    let (room, body) = (text(room), text(body));
    feed_room(s, f, &me, &room)?;
    s.post(&room, &me, Content::Text { body }, None, Vec::new())?;
    Ok(Value::Void)
});

feed_method!(uniffi_zenlerio_ffi_fn_method_postfeed_send_image(room: RustBuffer, data: RustBuffer, caption: RustBuffer, _full: i8) |s, f, c, me| {
    let (room, data, caption) = (text(room), bytes(data), reader(caption).opt_string());
    feed_room(s, f, &me, &room)?;
    let (size, name) = (data.len() as u64, image_name(&data));
    let server = s.server_of(c);
    let source = s.store_media(data, &server)?;
    s.post(&room, &me, Content::Image { caption, source, name, size }, None, Vec::new())?;
    Ok(Value::Void)
});

feed_method!(uniffi_zenlerio_ffi_fn_method_postfeed_toggle_reaction(room: RustBuffer, key: RustBuffer, reaction: RustBuffer) |s, f, c, me| {
    let (room, key, reaction) = (text(room), text(key), text(reaction));
    feed_room(s, f, &me, &room)?;
    let r = s.room_mut(&room)?;
    let Some(e) = r.events.iter_mut().find(|e| e.id == key && is_post(e)) else { return err(OTHER, "no such post") };
    Ok(Value::bool(e.toggle_reaction(reaction, &me)))
});

fn own_post<'a>(s: &'a mut State, room: &str, me: &str, key: &str) -> Res<&'a mut Event> {
    let r = s.room_mut(room)?;
    let moderator = r.role(me) <= 2;
    match r.events.iter_mut().find(|e| e.id == key && is_post(e)) {
        Some(e) if e.sender == me || moderator => Ok(e),
        Some(_) => err(OTHER, "only the author can change this post"),
        None => err(OTHER, "no such post"),
    }
}

feed_method!(uniffi_zenlerio_ffi_fn_method_postfeed_edit(room: RustBuffer, key: RustBuffer, body: RustBuffer) |s, f, c, me| {
    let (room, key, body) = (text(room), text(key), text(body));
    feed_room(s, f, &me, &room)?;
    let e = own_post(s, &room, &me, &key)?;
    if e.sender != me || !matches!(e.content, Content::Text { .. }) {
        return err(OTHER, "only your own text posts can be edited");
    }
    e.content = Content::Text { body };
    e.edited = true;
    Ok(Value::Void)
});

feed_method!(uniffi_zenlerio_ffi_fn_method_postfeed_redact(room: RustBuffer, key: RustBuffer) |s, f, c, me| {
    let (room, key) = (text(room), text(key));
    feed_room(s, f, &me, &room)?;
    let e = own_post(s, &room, &me, &key)?;
    e.content = Content::Redacted;
    e.reactions.clear();
    Ok(Value::Void)
});

feed_method!(uniffi_zenlerio_ffi_fn_method_postfeed_comments(room: RustBuffer, post: RustBuffer) |s, f, c, me| {
    let (room, post) = (text(room), text(post));
    if s.room(&room)?.event(&post).map(is_post) != Some(true) {
        return err(OTHER, "no such post");
    }
    open_timeline(s, c, &me, &room, View::Comments(post))
});

// -- the channel directory ---------------------------------------------------------------------

fn write_channel(w: &mut Writer, r: &Room, me: &str) {
    w.string(&r.id);
    w.string(&r.name);
    w.opt_string(r.topic.as_deref());
    w.opt_string(r.avatar.as_deref());
    w.u64(r.members.iter().filter(|m| m.membership == Membership::Joined).count() as u64);
    w.bool(r.joined(me));
    w.bool(false);
    w.u64(0);
}

// Group rooms whose name or topic holds the query, 20 a page; `since` is where the last page ended.
client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_search_channels(query: RustBuffer, since: RustBuffer) |s, c, me| {
    let (query, since) = (text(query).trim().to_lowercase(), reader(since).opt_string());
    let found: Vec<&Room> = s.rooms.iter().filter(|r| !r.direct && (r.name.to_lowercase().contains(&query)
        || r.topic.as_deref().unwrap_or("").to_lowercase().contains(&query))).collect();
    let start = since.and_then(|p| p.parse::<usize>().ok()).unwrap_or(0).min(found.len());
    let end = (start + PAGE).min(found.len());
    let next = (end < found.len()).then(|| end.to_string());
    Ok(buf(|w| {
        w.seq(found[start..end].iter(), |w, r| write_channel(w, r, &me));
        w.opt_string(next.as_deref());
    }))
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_join_channel(room: RustBuffer, follow: i8) |s, c, me| {
    let room = text(room);
    let r = s.room_mut(&room)?;
    if r.direct {
        return err(OTHER, "this is not a channel");
    }
    if !r.joined(&me) {
        r.members.retain(|m| m.user != me);
        r.members.push(Member { user: me.clone(), membership: Membership::Joined, role: 3, inviter: None });
        let name = s.name_of(&me);
        s.post(&room, &me, Content::Membership { user: me.clone(), name, change: 1 }, None, Vec::new())?;
    }
    if follow != 0 {
        let rooms = &mut s.user_mut(&me)?.feed_rooms;
        if !rooms.contains(&room) { rooms.push(room); }
    }
    Ok(Value::Void)
});

// Spaces cannot be made through these calls, so none is ever joined.
client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_joined_spaces() |s, c, me| {
    Ok(buf(|w| w.i32(0)))
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_space_children(space: RustBuffer) |s, c, me| {
    err(OTHER, format!("{} is not a space", text(space)))
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_follow_space(space: RustBuffer, _enabled: i8) |s, c, me| {
    err(OTHER, format!("{} is not a space", text(space)))
});

// -- notifications, pushers and search ------------------------------------------------------------

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_notification(room: RustBuffer, event: RustBuffer) |s, c, me| {
    let (room, event) = (text(room), text(event));
    let r = s.room(&room)?;
    let found = r.event(&event).filter(|e| !e.content.is_state());
    Ok(buf(|w| w.opt(found, |w, e| {
        w.string(&r.id);
        w.string(&e.id);
        w.string(&r.name);
        w.opt_string(r.avatar.as_deref());
        w.string(&e.sender);
        w.opt_string(s.name_of(&e.sender).as_deref());
        w.opt_string(s.users.get(&e.sender).and_then(|u| u.avatar.as_deref()));
        w.bool(r.direct);
        w.bool(!r.joined(&me));
        write_message_content(w, &e.content);
    })))
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_register_pusher(key: RustBuffer, _device: RustBuffer, _lang: RustBuffer) |s, c, me| {
    let key = text(key);
    let pushers = &mut s.user_mut(&me)?.pushers;
    if !pushers.contains(&key) { pushers.push(key); }
    Ok(Value::Void)
});

client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_unregister_pusher(key: RustBuffer) |s, c, me| {
    let key = text(key);
    s.user_mut(&me)?.pushers.retain(|k| *k != key);
    Ok(Value::Void)
});

// Text messages holding the query, newest first, in one room or all the account is in.
client_method!(uniffi_zenlerio_ffi_fn_method_pockyclient_search_messages(query: RustBuffer, room: RustBuffer, limit: u32) |s, c, me| {
    let (query, room) = (text(query).to_lowercase(), reader(room).opt_string());
    let query = &query;
    let mut hits: Vec<(&Room, &Event, &String)> = s.rooms.iter()
        .filter(|r| r.joined(&me) && room.as_ref().map(|id| *id == r.id).unwrap_or(true))
        .flat_map(|r| r.events.iter().filter_map(move |e| match &e.content {
            Content::Text { body } if !query.is_empty() && body.to_lowercase().contains(query.as_str()) => Some((r, e, body)),
            _ => None,
        }))
        .collect();
    hits.sort_by_key(|(_, e, _)| std::cmp::Reverse(e.ts));
    hits.truncate(limit as usize);
    Ok(buf(|w| w.seq(hits.into_iter(), |w, (r, e, body)| {
        w.string(&r.id);
        w.string(&r.name);
        w.string(&e.id);
        w.string(&e.sender);
        w.opt_string(s.name_of(&e.sender).as_deref());
        w.bool(e.sender == me);
        w.u64(e.ts);
        w.string(body);
    })))
});
